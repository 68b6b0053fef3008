/*
 * Asset that binds one DamageType to its impact visual and sound tables, with a separate pair kept
 * for the player ship. The processors call GetImpactVFX and GetImpactSFX, and those calls resolve
 * only through the general pair; the player pair is exposed through its properties.
 */
using Gameplay.Damage;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

namespace BufferedEvents.Impacts
{
    [CreateAssetMenu(fileName = "DamageTypeFX", menuName = "ScriptableObjects/DamageTypeFX")]
    public class DamageTypeFX : SerializedScriptableObject
    {
        /// <summary>
        /// The processors use this value as the key when they register the asset. Two assets in the
        /// table with the same value make their Dictionary.Add throw.
        /// </summary>
        public DamageType DamageType;
        
        [SerializeField] public DamageVisualEffect _generalDamageVisual;
        [SerializeField] public DamageSoundEffect _generalDamageSound;
        
        [SerializeField] public DamageVisualEffect _playerShipDamageVisual;
        [SerializeField] public DamageSoundEffect _playerShipDamageSound;

        public DamageVisualEffect PlayerDamageVisual
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _playerShipDamageVisual;
        }
        public DamageSoundEffect PlayerDamageSound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _playerShipDamageSound;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactVisual GetImpactVFX(SYSALIN.Space.IDamageReceiver target, SYSALIN.Client.Combat.DefenseType defenseType, ImpactSize impactSize)
        {
            // The target argument is not consulted, so the result depends only on the defense type
            // and size. A null _generalDamageVisual throws here.
            return _generalDamageVisual.GetImpactVFX(defenseType, impactSize);
        }       
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PoolableImpactSound GetImpactSFX(SYSALIN.Space.IDamageReceiver target, SYSALIN.Client.Combat.DefenseType defenseType, ImpactSize impactSize)
        {
            return _generalDamageSound.GetImpactSFX(defenseType, impactSize);
        }
    }
}
