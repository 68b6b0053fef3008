/*
 * Picks the impact sound for damage that hits a given defense type at a given size. An entry in
 * the specialized table is used when both its fields match; otherwise one of three per-size
 * defaults is returned. IsCorrectlySetup asserts that the defaults are set and reports whether
 * every override carries a sound.
 */
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.Assertions;

namespace BufferedEvents.Impacts
{
    public class DamageSoundEffect
    {
        [Header("Small visual effects")]
        [SerializeField] public PoolableImpactSound _defaultSmallImpactSFX;
        [Header("Medium visual effects")]
        [SerializeField] public PoolableImpactSound _defaultMediumImpactSFX;
        [Header("Large visual effects")]
        [SerializeField] public PoolableImpactSound _defaultLargeImpactSFX;
        [Tooltip("Introduce on this dictionary the sound effects that should not use the default defined above.")]
        [SerializeField] public Dictionary<DefenseCombination,EffectPoolData> _specializedSounds;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactSound GetImpactSFX(SYSALIN.Client.Combat.DefenseType defenseType, ImpactSize impactSize)
        {
            // A fresh key object is built for each lookup, so overrides are matched by
            // their DefenseType and ImpactSize fields, not by reference identity.
            DefenseCombination key = new DefenseCombination(){DefenseType = defenseType,ImpactSize = impactSize};
            if (_specializedSounds != null)
            {
                // This is a linear scan over all overrides. The first entry whose two fields match
                // wins, and its EffectPoolData supplies the sound; a matching entry with a null
                // value throws when SFXToInstantiate is read.
                foreach (KeyValuePair<DefenseCombination, EffectPoolData> pair in _specializedSounds)
                {
                    if (pair.Key.DefenseType == key.DefenseType && pair.Key.ImpactSize == key.ImpactSize)
                    {
                        return pair.Value.SFXToInstantiate;
                    }
                }
            }
            
            //No specified combination, use defaults!
            switch (impactSize)
            {
                case ImpactSize.Small:
                    return _defaultSmallImpactSFX;
                case ImpactSize.Medium:
                    return _defaultMediumImpactSFX;
                case ImpactSize.Large:
                    return _defaultLargeImpactSFX;
                // Example: an ImpactSize outside Small, Medium and Large falls back to the small
                // default.
                default:
                    return _defaultSmallImpactSFX;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCorrectlySetup()
        {
            // These asserts report a missing default but do not change the return value, which
            // reflects only the override entries.
            Assert.IsTrue(this._defaultSmallImpactSFX != null);
            Assert.IsTrue(this._defaultMediumImpactSFX != null);
            Assert.IsTrue(this._defaultLargeImpactSFX != null);
            bool everyKeyValuePairIsValid = true;
            if (this._specializedSounds != null)
            {
                foreach (KeyValuePair<DefenseCombination, EffectPoolData> keyValuePair in this._specializedSounds)
                {
                    // Because && short-circuits, the flag stays false after the first bad entry
                    // and later values are not inspected. A null or empty dictionary yields true.
                    everyKeyValuePairIsValid = everyKeyValuePairIsValid && keyValuePair.Value != null && keyValuePair.Value.SFXToInstantiate != null;
                }
            }

            return everyKeyValuePairIsValid;
        }
    }
}
