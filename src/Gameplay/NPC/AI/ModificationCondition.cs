using System;
using System.Collections.Generic;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The checks a target must pass for an ability to modify it: plain checks, and measured
    /// values compared to thresholds. It passes when every check does.
    /// </summary>
    public class ModificationCondition
    {
        private readonly List<Func<bool>> _checks = new List<Func<bool>>();

        public void Add(Func<bool> check)
        {
            if (check != null)
            {
                _checks.Add(check);
            }
        }

        /// <summary>
        /// Passes while the measured value stands to the threshold as the relation says, e.g.
        /// threshold 50 with GreaterThan passes for a measure of 120.
        /// </summary>
        public void Add(float threshold, Relation relation, Func<object, float> measure)
        {
            _checks.Add(() =>
            {
                float value = measure(null);
                switch (relation)
                {
                    case Relation.LessThan:
                        return value < threshold;
                    case Relation.LessOrEqual:
                        return value <= threshold;
                    case Relation.Equal:
                        return value == threshold;
                    case Relation.GreaterOrEqual:
                        return value >= threshold;
                    default:
                        return value > threshold;
                }
            });
        }

        public bool Passes()
        {
            foreach (Func<bool> check in _checks)
            {
                if (!check())
                {
                    return false;
                }
            }

            return true;
        }
    }
}
