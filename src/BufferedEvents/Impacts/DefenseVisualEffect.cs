/*
 * Chooses the visual for a defense that is hit by a given damage type at a given size. The pair is
 * wrapped in a DamageCombination and looked up by value among the specialized entries; without a
 * match, the default for the size is returned. IsCorrectlySetup asserts that the three defaults
 * exist and checks each specialized entry's visual.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.Serialization;
using UnityEngine.Assertions;
using UnityEngine.VFX;

namespace BufferedEvents.Impacts
{
    public class DefenseVisualEffect
    {
        [Header("Small visual effects")]
        [SerializeField] public PoolableImpactVisual _defaultSmallImpactVFX;
        [Header("Medium visual effects")]
        [SerializeField] public PoolableImpactVisual _defaultMediumImpactVFX;
        [Header("Large visual effects")]
        [SerializeField] public PoolableImpactVisual _defaultLargeImpactVFX;
        [Tooltip("Introduce on this dictionary the visual effects that should not use the default defined above.")]
        [SerializeField] public Dictionary<DamageCombination,EffectPoolData> _specializedVisuals;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactVisual GetImpactVFX(Gameplay.Damage.DamageType defenseType, ImpactSize impactSize)
        {
            DamageCombination key = new DamageCombination(){DamageType = defenseType,ImpactSize = impactSize};
            // Lookup works because DamageCombination compares and hashes by its two fields, so an
            // inspector-made key matches this freshly built one.
            if (_specializedVisuals != null && _specializedVisuals.ContainsKey(key))
            {
                return _specializedVisuals[key].VFXToInstantiate;
            }
            
            //No specified combination, use defaults!
            switch (impactSize)
            {
                case ImpactSize.Small:
                    return _defaultSmallImpactVFX;
                case ImpactSize.Medium:
                    return _defaultMediumImpactVFX;
                case ImpactSize.Large:
                    return _defaultLargeImpactVFX;
                default:
                    // Any unlisted ImpactSize value falls back to the small default.
                    return _defaultSmallImpactVFX;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCorrectlySetup()
        {
            bool everyKeyValuePairIsValid = true;
            
            // These asserts do not change the result, which reflects only the specialized entries.
            Assert.IsTrue(this._defaultSmallImpactVFX != null);
            Assert.IsTrue(this._defaultMediumImpactVFX != null);
            Assert.IsTrue(this._defaultLargeImpactVFX != null);
            if (this._specializedVisuals != null)
            {
                foreach (KeyValuePair<DamageCombination, EffectPoolData> keyValuePair in this._specializedVisuals)
                {
                    // The flag stays true for a null or empty dictionary and turns false at the
                    // first entry with a null value or a null visual.
                    everyKeyValuePairIsValid = everyKeyValuePairIsValid && keyValuePair.Value != null && keyValuePair.Value.VFXToInstantiate != null;
                }
            }

            return everyKeyValuePairIsValid;
        }
    }
}
