using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Utilities {
    [System.Serializable]
    public abstract class ModDynamicScalingValue : ModDynamicValue<FloatModifier, float>{
        /// <summary>
        /// Scaling bonus: returns a multiplier from a count, with 1 meaning no change.
        /// </summary>
        [SerializeField, Tooltip("Base value provided per count (e.g., 0.05 for 5% per count).")]
        public float baseValue = 0.05f;
    
        [SerializeField] public ValueScalingType valueScalingType = ValueScalingType.Linear;
    
        [Tooltip("For diminishing returns scaling, this is the asymptotic limit (e.g., 0.95 to never reach 100%).")]
        [SerializeField] public float diminishingCap = 0.95f;
        public abstract int GetCount();

        /// <summary>
        /// The count is read on demand, so recalculating tells the owning StatMod to read it again.
        /// </summary>
        public override void RecalculateValue()
        {
            InformValueChange();
        }
        /// <summary>
        /// This uses CalculateScaledValue directly, skipping the Enabled and non-positive count
        /// checks that GetValue applies.
        /// </summary>
        public override float DynamicValueBase => CalculateScaledValue(GetCount());
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float CalculateScaledValue(int count) {
            switch (valueScalingType) {
                // Example: For reload speed, 2% faster per count:
                // count = 3 ==> 1.0 + (0.02 * 3) = 1.06 (6% faster)
                case ValueScalingType.Linear: return 1f + baseValue * count;
                
                // Each extra count multiplies by (1 + 0.05) 
                // Example: For reload speed, 5% faster per count:
                // count = 3 ==> (1f + 0.05)pow(3) = 1.158
                case ValueScalingType.Exponential: return Mathf.Pow(1f + baseValue, count);
            
                case ValueScalingType.Diminishing:
                    // Approaches 1 + cap: baseValue 0.05, cap 0.95, count 3 gives 1 + 0.95 * (1 -
                    // 0.857) = 1.136.
                    return 1f + diminishingCap * (1f - Mathf.Pow(1f - baseValue, count));
                // Unknown scaling types give the neutral multiplier 1.
                default: return 1f;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override float GetValue() {
            if (!Mod.Enabled) return 1f;
            var count = GetCount();
            // Zero or negative counts give no bonus, so a negative count never shrinks the value
            // under Linear.
            if (count <= 0) {
                return 1f;
            }
            return CalculateScaledValue(count);
        }

        // Enum for value scaling logic
        public enum ValueScalingType : byte {
            Linear,
            Exponential,
            Diminishing
        }
    }
}
