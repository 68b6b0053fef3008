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
    }
}
