/*
 * Chooses the sound for a defense that is hit by a given damage type at a given size. A fresh
 * DamageCombination is built on each call and looked up by value in the specialized dictionary;
 * without a match, one of three per-size defaults is returned. IsCorrectlySetup asserts that the
 * defaults exist and checks that each specialized entry has a sound.
 */
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using UnityEngine.Assertions;

namespace BufferedEvents.Impacts
{
    public class DefenseSoundEffect
    {
        [Header("Small visual effects")]
        [SerializeField] public PoolableImpactSound _defaultSmallImpactSFX;
        [Header("Medium visual effects")]
        [SerializeField] public PoolableImpactSound _defaultMediumImpactSFX;
        [Header("Large visual effects")]
        [SerializeField] public PoolableImpactSound _defaultLargeImpactSFX;
        [Tooltip("Introduce on this dictionary the sound effects that should not use the default defined above.")]
        [SerializeField] public Dictionary<DamageCombination,EffectPoolData> _specializedSounds;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactSound GetImpactSFX(Gameplay.Damage.DamageType damageType, ImpactSize impactSize)
        {
            DamageCombination key = new DamageCombination(){DamageType = damageType,ImpactSize = impactSize};
            // ContainsKey and the indexer both rely on DamageCombination's value equality and
            // hash. An entry set up in the inspector therefore matches a key built here with the
            // same two fields, and a matching entry with a null value throws on the next line.
            if (_specializedSounds != null && _specializedSounds.ContainsKey(key))
            {
                return _specializedSounds[key].SFXToInstantiate;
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
                default:
                    // Sizes other than Small, Medium and Large fall back to the small default.
                    return _defaultSmallImpactSFX;
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCorrectlySetup()
        {
            bool everyKeyValuePairIsValid = true;
            
            // These asserts do not change the result, which reflects only the specialized entries.
            Assert.IsTrue(this._defaultSmallImpactSFX != null);
            Assert.IsTrue(this._defaultMediumImpactSFX != null);
            Assert.IsTrue(this._defaultLargeImpactSFX != null);
            if (this._specializedSounds != null)
            {
                foreach (KeyValuePair<DamageCombination, EffectPoolData> keyValuePair in this._specializedSounds)
                {
                    // The flag stays true for a null or empty dictionary and turns false at the
                    // first entry with a null value or a null sound.
                    everyKeyValuePairIsValid = everyKeyValuePairIsValid && keyValuePair.Value != null && keyValuePair.Value.SFXToInstantiate != null;
                }
            }

            return everyKeyValuePairIsValid;
        }
    }
}
