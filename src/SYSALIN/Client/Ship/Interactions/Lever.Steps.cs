using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
    public partial class Lever
    {
        /// <summary>
        /// The lever's travel is cut into this many steps for <see cref="ChangeState"/>.
        /// </summary>
        public const int STEP_COUNT = 3;

        /// <summary>
        /// True while the lever stands at or past its trigger threshold.
        /// </summary>
        public bool Every => leverValue >= triggerThreshold;

        /// <summary>
        /// Moves the lever to a step of its travel: 0 at rest, STEP_COUNT all the way.
        /// </summary>
        public void ChangeState(int step)
        {
            leverValue = Mathf.Clamp01(step / (float)STEP_COUNT);
            UpdateVisualLeverRotation();
            leverChangedEvent?.Invoke(leverValue);
        }
    }
}
