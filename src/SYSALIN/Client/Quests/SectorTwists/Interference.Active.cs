/*
 * Forwards each twist that the current SectorTwistManager enables to OnInterferenceActive, but
 * only between OnEnable and OnDisable. The manager found at enable time is kept in
 * _listenedManager, so OnDisable unsubscribes from that same manager even if Instance has changed
 * since.
 */
using UnityEngine.Events;

namespace SYSALIN.Client.Quests.SectorTwists
{
    public partial class Interference
    {
        /// <summary>
        /// Raised with each twist that the sector's twist manager enables while this interference is
        /// enabled.
        /// </summary>
        public readonly UnityEvent<SectorTwist> OnInterferenceActive = new UnityEvent<SectorTwist>();

        public SectorTwistManager _listenedManager;

        public override void OnEnable()
        {
            base.OnEnable();
            _listenedManager = SectorTwistManager.Instance;
            // If no manager exists at enable time, nothing is forwarded until the component is
            // enabled again.
            if (_listenedManager != null)
                _listenedManager.twistsOnEnable.AddListener(RaiseInterferenceActive);
        }

        public override void OnDisable()
        {
            base.OnDisable();
            if (_listenedManager != null)
                _listenedManager.twistsOnEnable.RemoveListener(RaiseInterferenceActive);
            _listenedManager = null;
        }

        public void RaiseInterferenceActive(SectorTwist twist)
        {
            OnInterferenceActive.Invoke(twist);
        }
    }
}
