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
    }
}
