using UnityEngine;

namespace Extensions
{
    /// <summary>
    /// A smooth 0-to-1 curve over time: t from 0 to limit maps onto an S-shaped rise, held at 1
    /// beyond limit.
    /// </summary>
    public static class TimeRemappedSigmoid01
    {
        public static float Get(float t, float limit)
        {
            if (limit <= 0f)
                return 1f;
            float x = Mathf.Clamp01(t / limit);
            return x * x * (3f - 2f * x);
        }
    }
}
