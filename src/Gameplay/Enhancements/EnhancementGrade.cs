using System;
using UnityEngine;


namespace Gameplay.Enhancements
{
    [Serializable]
    public struct EnhancementGrade 
    {
        /// <summary>
        /// Float with no Range attribute, so any value, including negative, can be entered.
        /// </summary>
        public float RequiredScore;

        /// <summary>
        /// True when this grade asks at least as high a score as the other.
        /// </summary>
        public bool MoreOrEqual(EnhancementGrade other)
        {
            return RequiredScore >= other.RequiredScore;
        }

        /// <summary>
        /// True when the score is at least what this grade asks.
        /// </summary>
        public bool MoreOrEqual(float score)
        {
            return score >= RequiredScore;
        }
    }
}
