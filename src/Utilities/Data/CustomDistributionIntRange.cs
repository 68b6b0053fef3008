using System;

namespace Utilities.Data
{
    /// <summary>
    /// Whole numbers from Min to Max, drawn with the odds that CustomDistribution gives them.
    /// </summary>
    [Serializable]
    public class CustomDistributionIntRange : Range<int, CustomDistributionIntRange>
    {
        public IntDistribution CustomDistribution = new IntDistribution();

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

        public override int Pick(System.Random random) => CustomDistribution.Pick(random.Next(), Min, Max);

        public override int Pick() => CustomDistribution.Pick(UnityEngine.Random.Range(0, int.MaxValue), Min, Max);

        public override CustomDistributionIntRange Clone() => new CustomDistributionIntRange
        {
            Min = Min,
            Max = Max,
            CustomDistribution = CustomDistribution
        };
    }
}
