/*
 * Asset that ties one DefenseType to the visual and sound tables used when that defense is hit,
 * with another pair reserved for the player. Processor calls to GetImpactVFX and GetImpactSFX
 * resolve only through the general pair, keyed by the incoming damage type and the impact size.
 */
using SYSALIN.Client.Combat;
using Gameplay.Damage;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

namespace BufferedEvents.Impacts
{
    [CreateAssetMenu(fileName = "DefenseTypeFX", menuName = "ScriptableObjects/DefenseTypeFX")]
    public class DefenseTypeFX : SerializedScriptableObject
    {
        /// <summary>
        /// This value is the asset's key in the processors' defense map. A second asset with the
        /// same value in the table makes their Dictionary.Add throw.
        /// </summary>
        public DefenseType DefenseType;
        
        [SerializeField] public DefenseVisualEffect _generalDefenseVisual;
        [SerializeField] public DefenseSoundEffect _generalDefenseSound;
        
        [SerializeField] public DefenseVisualEffect _playerDefenseVisual;
        [SerializeField] public DefenseSoundEffect _playerDefenseSound;

        public DefenseVisualEffect PlayerDefenseVisual
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _playerDefenseVisual;
        }
        
        public DefenseSoundEffect PlayerDefenseSound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _playerDefenseSound;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactVisual GetImpactVFX(SYSALIN.Space.IDamageReceiver target, DamageType damageType, ImpactSize impactSize)
        {
            // The target argument is ignored, and a null _generalDefenseVisual throws a
            // NullReferenceException here.
            return _generalDefenseVisual.GetImpactVFX(damageType, impactSize);
        }       
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactSound GetImpactSFX(SYSALIN.Space.IDamageReceiver target,DamageType damageType, ImpactSize impactSize)
        {
            return _generalDefenseSound.GetImpactSFX(damageType, impactSize);
        }
    }
}
