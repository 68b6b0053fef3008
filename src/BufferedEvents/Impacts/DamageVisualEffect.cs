/*
 * Chooses the impact visual for damage that lands on a given defense type at a given size. A
 * specialized entry whose DefenseType and ImpactSize both match takes priority; otherwise the
 * default for that size is used. IsCorrectlySetup asserts that the three defaults exist and
 * returns whether every specialized entry has a non-null value with a visual to instantiate.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.Serialization;
using UnityEngine.Assertions;
using UnityEngine.VFX;

namespace BufferedEvents.Impacts
{
    public class DamageVisualEffect
    {
        [Header("Small visual effects")]
        [SerializeField] public PoolableImpactVisual _defaultSmallImpactVFX;
        [Header("Medium visual effects")]
        [SerializeField] public PoolableImpactVisual _defaultMediumImpactVFX;
        [Header("Large visual effects")]
        [SerializeField] public PoolableImpactVisual _defaultLargeImpactVFX;
        [Tooltip("Introduce on this dictionary the visual effects that should not use the default defined above.")]
        [SerializeField] public Dictionary<DefenseCombination,EffectPoolData> _specializedVisuals;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactVisual GetImpactVFX(SYSALIN.Client.Combat.DefenseType defenseType, ImpactSize impactSize)
        {
            // The key is created for each call, so overrides are matched by their DefenseType
            // and ImpactSize fields, not by reference identity.
            DefenseCombination key = new DefenseCombination(){DefenseType = defenseType,ImpactSize = impactSize};
            if (_specializedVisuals != null)
            {
                // This is a linear scan. If two keys carry the same field values, the one
                // enumerated first wins, and a match with a null value throws when
                // VFXToInstantiate is read.
                foreach (KeyValuePair<DefenseCombination, EffectPoolData> pair in _specializedVisuals)
                {
                    if (pair.Key.DefenseType == key.DefenseType && pair.Key.ImpactSize == key.ImpactSize)
                    {
                        return pair.Value.VFXToInstantiate;
                    }
                }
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
                // Example: an ImpactSize outside Small, Medium and Large gets the small default.
                default:
                    return _defaultSmallImpactVFX;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCorrectlySetup()
        {
            // Assertion results do not feed into the return value; the method returns false only
            // for a bad specialized entry.
            Assert.IsTrue(this._defaultSmallImpactVFX != null);
            Assert.IsTrue(this._defaultMediumImpactVFX != null);
            Assert.IsTrue(this._defaultLargeImpactVFX != null);
            bool everyKeyValuePairIsValid = true;
            if (this._specializedVisuals != null)
            {
                foreach (KeyValuePair<DefenseCombination, EffectPoolData> keyValuePair in this._specializedVisuals)
                {
                    // Because && short-circuits, values after the first bad entry are not
                    // inspected. A null or empty dictionary returns true.
                    everyKeyValuePairIsValid = everyKeyValuePairIsValid && keyValuePair.Value != null && keyValuePair.Value.VFXToInstantiate != null;
                }
            }

            return everyKeyValuePairIsValid;
        }
    }
}
