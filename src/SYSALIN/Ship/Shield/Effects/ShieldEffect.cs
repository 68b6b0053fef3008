/*
 * Plays shield sounds and spawns hit particles for the ShieldDamagable on the same object. Each
 * frame, Update compares hit points with the previous frame's value to play a depletion or charge
 * sound. The ShieldHit event spawns a particle prefab at the hit pose and picks a sound by damage
 * type. Only the EventReference fields are played; the string fields carry the EventRef migration
 * attribute.
 */
using FMODUnity;
using Gameplay.Damage;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Ship.Shield.Effects
{
    public class ShieldEffect : MonoBehaviour
    {
        [SerializeField, EventRef(MigrateTo = nameof(normalHitShieldAudioReference))] public string normalHitShieldAudio;
        [SerializeField] public EventReference normalHitShieldAudioReference;
        [SerializeField, EventRef(MigrateTo = nameof(missileHitShieldAudioReference))] public string missileHitShieldAudio;
        [SerializeField] public EventReference missileHitShieldAudioReference;
        [SerializeField, EventRef(MigrateTo = nameof(laserHitShieldAudioReference))] public string laserHitShieldAudio;
        [SerializeField] public EventReference laserHitShieldAudioReference;
        [SerializeField, EventRef(MigrateTo = nameof(chargeShieldAudioReference))] public string chargeShieldAudio;
        [SerializeField] public EventReference chargeShieldAudioReference;
        [SerializeField, EventRef(MigrateTo = nameof(depletedShieldAudioReference))] public string depletedShieldAudio;
        [SerializeField] public EventReference depletedShieldAudioReference;
        [SerializeField] public GameObject hitShieldParticlesPrefab;
        [SerializeField] public Transform rechargeSoundLocation;

        [SerializeField] public DamageType ballisticDamageType;
        [SerializeField] public DamageType energyDamageType;
        [SerializeField] public DamageType explosiveDamageType;

        public ShieldDamagable _shieldDamagable;
        public float _previousHitpoints;

        public void Awake()
        {
            _shieldDamagable = GetComponent<ShieldDamagable>();

            _shieldDamagable.ShieldHit += ShieldHit;
        }

        public void Update()
        {
            // Unity's bool check is false both when the component is null and once it has been
            // destroyed.
            if (!_shieldDamagable)
                return;

            // _previousHitpoints starts at 0, so the first frame with any hit points counts as a
            // rise and plays the charge sound; equal values play nothing.
            var current = _shieldDamagable.HitPoints;
            if (current < _previousHitpoints)
                FMODUnity.RuntimeManager.PlayOneShot(depletedShieldAudioReference);
            else if (current > _previousHitpoints)
                FMODUnity.RuntimeManager.PlayOneShot(chargeShieldAudioReference);

            _previousHitpoints = current;
        }

        public void OnDestroy()
        {
            // Removes the handler added in Awake so the ShieldDamagable stops calling this
            // destroyed component.
            _shieldDamagable.ShieldHit -= ShieldHit;
        }
        
        public void ShieldHit(DamageType damageType, Vector3 hitPosition, Quaternion hitRotation, bool shieldCollapse)
        {
            if (hitShieldParticlesPrefab != null)
            {
                var go = Instantiate(hitShieldParticlesPrefab, hitPosition, hitRotation);
                // A collapsing shield always gets unit scale; otherwise the scale comes from Max
                // and the current hit points.
                if (shieldCollapse)
                    go.transform.localScale = Vector3.one;
                else
                {
                    var scale = _shieldDamagable.Max == 100 ? 1.0f : _shieldDamagable.HitPoints / 100;
                    go.transform.localScale = new Vector3(scale, scale, scale);
                }
            }

            // These are three separate ifs, so a damage type assigned to more than one field plays
            // each matching sound.
            if (damageType == ballisticDamageType)
                RuntimeManager.PlayOneShot(normalHitShieldAudioReference);

            if (damageType == explosiveDamageType)
                RuntimeManager.PlayOneShot(missileHitShieldAudioReference);

            if (damageType == energyDamageType)
                RuntimeManager.PlayOneShot(laserHitShieldAudioReference);
        }
    }
}
