using System;
using Unity.Mathematics;

namespace Utilities.Data
{
    /// <summary>
    /// Numbers from Min up to Max.
    /// </summary>
    [Serializable]
    public class FloatRange : Range<float, FloatRange>
    {
        /// <summary>
        /// Swaps the bounds when Min is above Max.
        /// </summary>
        public override void Validate()
        {
            if (Min > Max)
            {
                (Min, Max) = (Max, Min);
            }
        }

        public override float Pick(System.Random random) => math.lerp(Min, Max, (float)random.NextDouble());

        public override float Pick() => UnityEngine.Random.Range(Min, Max);

        public override FloatRange Clone() => new FloatRange { Min = Min, Max = Max };
    }
}
