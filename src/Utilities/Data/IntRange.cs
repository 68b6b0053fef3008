using System;

namespace Utilities.Data
{
    /// <summary>
    /// Whole numbers from Min up to, but not including, Max (Max itself only when both are equal).
    /// </summary>
    [Serializable]
    public class IntRange : Range<int, IntRange>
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

        public override int Pick(System.Random random) => random.Next(Min, Max);

        public override int Pick() => UnityEngine.Random.Range(Min, Max);

        public override IntRange Clone() => new IntRange { Min = Min, Max = Max };
    }
}
