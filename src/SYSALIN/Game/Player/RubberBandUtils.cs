using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Moves a value toward a target a step at a time, never past it.
    /// </summary>
    public class RubberBandUtils
    {
        public static RubberBandUtils _instance;

        public static RubberBandUtils I => _instance ??= new RubberBandUtils();

        /// <summary>
        /// One step of rate per second over the interval toward the target; the step is scaled by
        /// upScale when rising and downScale (a negative number) when falling.
        /// </summary>
        public void RubberBand(EventVariable<float> value, int target, float rate, float interval, int upScale, int downScale)
        {
            float step = rate * interval;
            float current = value.Value;
            if (current < target)
            {
                value.Value = Mathf.Min(target, current + step * upScale);
            }
            else if (current > target)
            {
                value.Value = Mathf.Max(target, current + step * downScale);
            }
        }
    }
}
