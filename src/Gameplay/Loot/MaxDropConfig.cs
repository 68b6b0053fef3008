using System;
using UnityEngine.Serialization;

namespace Gameplay.Loot
{
    [Serializable]
    public class MaxDropConfig
    {
        public int MaxDropAmountBase;
        /// <summary>
        /// Keeps values saved under MaxDropAmountJitter loading into this field.
        /// </summary>
        [FormerlySerializedAs("MaxDropAmountJitter")] 
        public int MaxDropAmountPositiveJitter;

        /// <summary>
        /// The fewest drops allowed: the base amount.
        /// </summary>
        public int MinMaxDrop => MaxDropAmountBase;

        /// <summary>
        /// The most drops allowed: the base amount plus its jitter.
        /// </summary>
        public int MaxDrop => MaxDropAmountBase + MaxDropAmountPositiveJitter;
    }
}
