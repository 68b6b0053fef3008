using System.Collections.Generic;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// The power a system holds: a value kept between 0 and its cap, where the cap is the base
    /// cap plus the whole-number modifiers put on it (an overload lowers it, for example).
    /// </summary>
    [System.Serializable]
    public class PowerLevel
    {
        public int BaseCap;

        [SerializeField]
        private float value;

        [System.NonSerialized]
        public List<int> Modifiers = new List<int>();

        public int CurrentCap
        {
            get
            {
                int cap = BaseCap;
                foreach (int modifier in Modifiers)
                {
                    cap += modifier;
                }
                return cap;
            }
        }

        /// <summary>
        /// The power held, kept between 0 and CurrentCap.
        /// </summary>
        public float Value
        {
            get => Mathf.Clamp(value, 0f, Mathf.Max(0, CurrentCap));
            set => this.value = Mathf.Clamp(value, 0f, Mathf.Max(0, CurrentCap));
        }

        public void AddModifier(int modifier)
        {
            Modifiers.Add(modifier);
        }

        /// <summary>
        /// Removes one modifier of that amount; nothing when there is none.
        /// </summary>
        public void RemoveModifier(int modifier)
        {
            Modifiers.Remove(modifier);
        }

        /// <summary>
        /// True while the power held is below the threshold's rounded value.
        /// </summary>
        public bool ValueLessThan(ModifiableFloat threshold)
        {
            return threshold != null && Value < threshold.RoundedValue;
        }
    }
}
