using UnityEngine.Events;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// What the HUD hears of the twists: enabled, disabled and cleared, and the network clock the
    /// twists are timed by.
    /// </summary>
    public partial class SectorTwistManager
    {
        public readonly UnityEvent<SectorTwist> twistsOnEnable = new UnityEvent<SectorTwist>();
        public readonly UnityEvent<SectorTwist> twistOnDisabled = new UnityEvent<SectorTwist>();
        public readonly UnityEvent<SectorTwist> twistOnClearedEvt = new UnityEvent<SectorTwist>();

        public SectorTwistNetwork networkManager => SectorTwistNetwork.Shared;

        /// <summary>
        /// Takes a twist that was completed off the list and tells the listeners it was cleared.
        /// </summary>
        public void ClearSectorTwist(SectorTwist twist)
        {
            if (SectorTwists.Remove(twist))
            {
                twistOnClearedEvt.Invoke(twist);
            }
        }
    }
}
