/*
 * Base for weapon projectiles. On the owning client, TryHit sorts a raycast hit into a hit
 * receiver, a damage receiver or the environment. For a receiver, it wraps the hit in a weapon
 * event sent through the source weapon's propagator, applies damage where a damage receiver is
 * hit, and calls the OnImpact hook. Subclasses supply ShootTick and PersistentProjectile and may
 * override the impact and shoot hooks. SourceWeapon and LocalOwned are set at runtime, and every
 * impact path reads SourceWeapon.
 */
using System;
using BufferedEvents.Impacts;
using SYSALIN.Space;
using FMODUnity;
using Gameplay.Damage;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.VFX;
using Random = UnityEngine.Random;

namespace Gameplay.CompositeWeapons
{
    public abstract partial class WeaponProjectile : MonoBehaviour
    {
        public const int TARGET_MASK = 13312;

        [Header("Config")]
        public float Damage;

        public float Speed;
        public float Range;

        /// <summary>
        /// Flight time in seconds, capped at 2: Range 300 at Speed 100 gives 3 and so 2; a zero
        /// Speed with a positive Range divides to infinity and also yields 2.
        /// </summary>
        public float Lifetime => Mathf.Min(2, Range / Speed);

        [Header("Impact")]
        public DamageType DamageType;

        public ImpactSize ImpactSize;

        [Header("Events")]
        public UnityEvent<Vector3> OnCollision;

        [NonSerialized]
        public CompositeWeaponModule SourceWeapon;

        [NonSerialized]
        public bool LocalOwned;

        public abstract bool PersistentProjectile { get; }

        /// <summary>
        /// The projectile's rigidbody, if it moves by one.
        /// </summary>
        public Rigidbody Rigidbody => GetComponent<Rigidbody>();

        [NonSerialized]
        public DamageType ModifiedDamageType;

        /// <summary>
        /// Impacts read this, so a change to ModifiedDamageType after Awake changes the type of
        /// later hits.
        /// </summary>
        public DamageType ResolvedDamageType => ModifiedDamageType;

        public void Awake()
        {
            // Starts as the configured DamageType.
            ModifiedDamageType = DamageType;
        }

        public bool TryHit(RaycastHit hit, float localWeaponDamageModifier = 1)
        {
            // Only the owning client resolves hits; other copies return false with no effect.
            if (!LocalOwned)
                return false;

            // Hit receivers come first, so an object with both interfaces is treated as a hit
            // receiver and never gets the damage modifier.
            var otherReceiver = hit.transform.SharedComponent<IHitReceiver>();

            if (otherReceiver != null)
            {
                ImpactHitReceiver(
                    otherReceiver,
                    hit.point,
                    hit.normal
                );

                return true;
            }

            var dmgReceiver = hit.transform.SharedComponent<IDamageReceiver>();

            if (dmgReceiver != null)
            {
                ImpactDamageReceiver(
                    dmgReceiver,
                    hit.point,
                    hit.normal,
                    localWeaponDamageModifier
                );

                return true;
            }

            // Environment hits are the only case that returns false.
            ImpactEnvironment(hit.point, hit.normal);
            return false;
        }

        public void ImpactHitReceiver(IHitReceiver target, Vector3 impactPoint, Vector3 normal)
        {
            // Hit force is fixed at 100, and damage is the unmodified Damage.
            var hitParams = new WEHitParams
            {
                Target = target,
                ImpactPoint = impactPoint,
                Normal = normal,
                hitForce = 100f,
                damage = Damage,
                damageType = ResolvedDamageType
            };

            // The event goes through SourceWeapon's propagator before OnImpact runs.
            var ev = new WeaponEvent(hitParams, default, SourceWeapon.WeaponPropagator);

            SourceWeapon.ApplyWeaponEvent(
                ev
            );

            // The as cast passes null when the hit receiver isn't also a damage receiver.
            OnImpact(
                target as IDamageReceiver,
                hitParams.damage,
                hitParams.Sender,
                hitParams.damageType,
                hitParams.ImpactPoint,
                Quaternion.LookRotation(transform.forward),
                LocalOwned
            );
        }

        public void ImpactDamageReceiver(IDamageReceiver target, Vector3 impactPoint, Vector3 normal,
            float localWeaponDamageModifier)
        {
            // Targets that aren't WeaponHitInfoMono leave damagable, Hull and Target null and take
            // the non-damagable path.
            var dmgReceiver = target as WeaponHitInfoMono;
            var damagable = dmgReceiver?.Damagable;
            var hitInfo = target.DamageInterfaceProxy;

            var props = new WEProjectileImpactParams
            {
                GlobalImpactPoint = impactPoint,
                projectileNormal = normal,
                IClosedWeaponDamagable = damagable,
                WHInfo = hitInfo,
                Hull = dmgReceiver?.Hull,
                Target = dmgReceiver?.OrbitObject,
                damage = Damage,
                damageType = ResolvedDamageType
            };

            // The local modifier scales the damage after the params are built: Damage 40 with a
            // modifier of 1.5 gives 60, which the event, the damage call and OnImpact all see.
            props.damage *= localWeaponDamageModifier;

            var ev = new WeaponEvent(props, string.Empty, SourceWeapon.WeaponPropagator);
            SourceWeapon.ApplyWeaponEvent(
                ev
            );

            // With no damagable, WeaponHitInfo.Null is sent and the hull is reported to OnImpact;
            // otherwise the receiver's hit info is passed and the damagable is reported.
            if (damagable == null)
            {
                ImpactNonDamagable(
                    target,
                    impactPoint,
                    normal,
                    hitInfo,
                    props.damage
                );

                // Reads props.SenderWeapon, which the initializer above doesn't set.
                OnImpact(
                    props.Hull,
                    props.damage,
                    props.SenderWeapon.CompositeWeapon.Target,
                    props.damageType,
                    props.GlobalImpactPoint,
                    Quaternion.LookRotation(transform.forward),
                    LocalOwned
                );
            }
            else
            {
                ImpactDamagable(
                    target,
                    damagable,
                    impactPoint,
                    normal,
                    hitInfo,
                    props.damage
                );

                OnImpact(
                    damagable,
                    props.damage,
                    props.SenderWeapon.CompositeWeapon.Target,
                    props.damageType,
                    props.GlobalImpactPoint,
                    Quaternion.LookRotation(transform.forward),
                    LocalOwned
                );
            }
        }

        public void ImpactNonDamagable(IDamageReceiver target, Vector3 impactPoint, Vector3 normal,
            WeaponHitInfo hitInfo, float damage)
        {
            SourceWeapon.ApplyDamage(
                target,
                damage,
                WeaponHitInfo.Null,
                default
            );
        }

        public void ImpactDamagable(
            IDamageReceiver target,
            IDamageable damagable,
            Vector3 impactPoint,
            Vector3 normal,
            WeaponHitInfo hitInfo,
            float damage)
        {
            SourceWeapon.ApplyDamage(
                target,
                damage,
                hitInfo,
                default
            );
        }

        public void ImpactEnvironment(Vector3 impactPoint, Vector3 normal)
        {
        }

        /// <summary>
        /// Advances the projectile by the time offset the caller passes.
        /// </summary>
        public abstract void ShootTick(float timeOffset);

        public void SetPositioning(
            Vector3 position,
            Quaternion rotation
        )
        {
            // Places the projectile straight through its transform, without going through the
            // Rigidbody.
            transform.position = position;
            transform.rotation = rotation;
        }

        /// <summary>
        /// Empty by default; virtual so that subclasses can react to impacts.
        /// </summary>
        public virtual void OnImpact(
            IDamageReceiver target,
            float damage,
            OrbitObject attacker,
            DamageType damageType,
            Vector3 point,
            Quaternion rotation,
            bool isMine
        )
        {
        }

        /// <summary>
        /// Empty default hooks for the source weapon starting and ending a shot.
        /// </summary>
        public virtual void SourceShootStart()
        {
        }

        public virtual void SourceShootEnd()
        {
        }
    }
}
