using System;
using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    [Serializable]
    public abstract class ScenarioCriteria
    {
        [Serializable]
        public enum MeasurementType : byte
        {
            LessOrEqual = 0,
            Above = 1,
            Undefined = 2,
            IsEqual = 3,
            LessThan = 4,
            GreaterThanOrEqual = 5,
            GreaterThan = Above,
            LessThanOrEqual = LessOrEqual
        }

        /// <summary>
        /// Returns whether the criteria currently holds.
        /// </summary>
        public abstract bool IsCriteriaMet();
        public abstract string ActionText();

        public virtual void Validate()
        {
        }

        /// <summary>
        /// Whether the criteria holds for the runner asking.
        /// </summary>
        public virtual bool CheckCriterion(object runner)
        {
            return IsCriteriaMet();
        }

        /// <summary>
        /// As a limiter, the criteria holds something back while it is not met.
        /// </summary>
        public virtual bool HasLimiterActive()
        {
            return !IsCriteriaMet();
        }

        /// <summary>
        /// As a limiter: the amount passes while the criteria is met; otherwise nothing passes and
        /// the remaining limiters are skipped.
        /// </summary>
        public virtual int ApplyLimiter(int amount, out bool skip)
        {
            skip = !IsCriteriaMet();
            return skip ? 0 : amount;
        }
    }
}
