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
            Above = 1
        }

        /// <summary>
        /// Returns whether the criteria currently holds.
        /// </summary>
        public abstract bool IsCriteriaMet();
        public abstract string ActionText();

        public virtual void Validate()
        {
        }
    }
}
