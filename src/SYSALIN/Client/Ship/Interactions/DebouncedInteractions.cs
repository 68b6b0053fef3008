using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// An interaction that can be locked open and ignores a new press within the debounce time of
    /// the last one.
    /// </summary>
    public class DebouncedInteractions : InteractionBehaviour
    {
        [SerializeField] public float debounceTime = 0.25f;
        public float lastInteractTime = float.NegativeInfinity;

        public override void Press()
        {
            if (Time.time - lastInteractTime < debounceTime)
            {
                return;
            }
            lastInteractTime = Time.time;
            base.Press();
        }
    }

    /// <summary>
    /// The helm's interaction: while open it is updated at an interval; IntervalUpdate raises
    /// IntervalUpdated so the helm sends its current state.
    /// </summary>
    public class HelmInteractions : DebouncedInteractions
    {
        [SerializeField] public float updateInterval = 0.1f;
        public float lastIntervalUpdateTime;

        public event System.Action IntervalUpdated;

        public void Update()
        {
            if (IsInteracting && Time.time - lastIntervalUpdateTime >= updateInterval)
            {
                IntervalUpdate();
            }
        }

        /// <summary>
        /// Runs one interval update now.
        /// </summary>
        public void IntervalUpdate()
        {
            lastIntervalUpdateTime = Time.time;
            IntervalUpdated?.Invoke();
        }
    }
}
