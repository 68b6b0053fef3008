/*
 * Holds an NPC weapon's tunable stats and firing rules, and turns a shot request into directional
 * fires through the owning NpcShooter. Init binds the shooter and index, registers the modifiable
 * stats, precomputes the cosine of the attack arc and sets the starting cooldown. Each Tick adds
 * elapsed time to fireCooldown and sets readyToFire once it covers one shot interval of
 * 1/FireRate. Auto-shooting weapons then fire, and each successful TryShoot takes one interval
 * back off the cooldown. Weapons with SpawnRelativeToTarget spawn shots at an offset from a target
 * inside their attack cone instead of at their fire point, and pattern or sequence overrides
 * temporarily replace the serialized ones.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using Gameplay.Tags;
using Gameplay.Utilities;
using ResourceAssets;
using UnityEngine;

namespace Gameplay.NPC
{
    [Serializable]
    public class NpcWeapon : IStatCollectionHolder, ITaggable
    {
        [SerializeField] public CsTag[] csTags;
        /// <summary>
        /// Built by RegisterStats during Init.
        /// </summary>
        public StatTagCollection statCollection;

        public SpaceCraft parentSpaceCraft;

        public NpcShooter shooter;

        /// <summary>
        /// Passed to the shooter on every fire so it can tell which weapon shot.
        /// </summary>
        public byte localIndex;

        public bool AutoShoot;

        /// <summary>
        /// SpreadBase bounds the random per-shot angle in AccuracyRotationOffset; CurrentSpread
        /// blends from SpreadBase to SpreadMax by Accuracy.
        /// </summary>
        public float SpreadBase;
        public float SpreadMax;

        public ModifiableFloat Damage;
        public ModifiableFloat Range;

        public ModifiableFloat ProjectileSpeed;
        public ModifiableFloat FireRate;
        public ModifiableFloat Accuracy;

        /// <summary>
        /// Fraction of Range that the attack actions use as their shooting range, between 0.1 and
        /// 1.
        /// </summary>
        [Range(0.1f, 1f)] public float CanShootRangeMultiplier;

        public bool PredictMovement;

        [NpcProjectileRef]
        public MonoBehaviourRef Projectile;

        /// <summary>
        /// Seconds accrued toward the next shot; each TryShoot subtracts 1/FireRate, so time not
        /// spent builds up as extra readiness.
        /// </summary>
        public float fireCooldown;
        public bool readyToFire;

        public OrbitObject autoAssignedTarget;

        [SerializeReference] public CustomNpcWeaponShootPattern CustomShootPattern;
        /// <summary>
        /// A non-null override takes priority in CurrentShootingPattern; setting it back to null
        /// restores the serialized pattern.
        /// </summary>
        public CustomNpcWeaponShootPattern customShootPatternOverride;

        [SerializeReference] public CustomNpcWeaponShootSequence CustomShootSequence;
        public CustomNpcWeaponShootSequence customShootSequenceOverride;

        public ProjectileSpawnConfig ProjectileConfig;

        /// <summary>
        /// The shots one firing makes, each with its own spread and damage.
        /// </summary>
        public List<ShotConfig> Shots = new List<ShotConfig>();

        /// <summary>
        /// Raised for each projectile the weapon fires, as it is spawned.
        /// </summary>
        public event Action<SyncedProjectile> OnWeaponProjectileSpawned;

        public void NotifyProjectileSpawned(SyncedProjectile projectile) => OnWeaponProjectileSpawned?.Invoke(projectile);

        public CsTag[] CsTags => csTags;

        public StatTagCollection Stats => statCollection;

        public Transform HolderTransform => ProjectileConfig.FirePosition;

        /// <summary>
        /// Without a pattern, one firing is one projectile.
        /// </summary>
        public int ProjectilesShotCount =>
            CurrentShootingPattern != null ? CurrentShootingPattern.ProjectileForceDirectionCount : 1;

        public bool IsMultiShot => ProjectilesShotCount > 1;

        public SyncedProjectile ProjectilePrefab => Projectile.Component as SyncedProjectile;

        public CustomNpcWeaponShootPattern CurrentShootingPattern =>
            customShootPatternOverride != null ? customShootPatternOverride : CustomShootPattern;

        public CustomNpcWeaponShootSequence CurrentShootingSequence =>
            customShootSequenceOverride != null ? customShootSequenceOverride : CustomShootSequence;

        public void Init(NpcShooter shooter, byte localIndex)
        {
            this.shooter = shooter;
            this.localIndex = localIndex;

            RegisterStats();

            // Precomputed cosine for the cone test: an arc of 60 degrees gives 0.5, so targets
            // within 60 degrees of forward count.
            ProjectileConfig.ArcDot = Mathf.Cos(ProjectileConfig.ArcAngleSize * Mathf.Deg2Rad);
            // Non-relative weapons start with one interval banked and can fire on their first
            // tick; target-relative ones start at 0 and wait one interval, for example 0.5 s at
            // FireRate 2.
            fireCooldown = ProjectileConfig.SpawnRelativeToTarget ? 0 : 1 / FireRate.Value;

            if (Projectile.Component == null)
            {
                return;
            }

            (Projectile.Component as SyncedProjectile).Init(shooter.SpaceCraft, 0);
        }

        public float CurrentSpread()
        {
            // Accuracy is a percentage: 0 gives SpreadBase, 100 gives SpreadMax and 50 the
            // midpoint.
            var t = Accuracy.Value / 100f;
            return Mathf.Lerp(SpreadBase, SpreadMax, t);
        }

        public void Tick(float deltaTime)
        {
            // A zero or negative fire rate never fires, and the method returns before the
            // 1/FireRate division.
            if (FireRate.Value <= float.Epsilon)
            {
                readyToFire = false;
                return;
            }

            fireCooldown += deltaTime;
            // Example: FireRate 4 needs a fireCooldown of at least 0.25.
            readyToFire = fireCooldown >= 1f / FireRate.Value;
            if (readyToFire == false)
            {
                return;
            }

            if (AutoShoot == false)
            {
                return;
            }

            // Weapons that spawn at their fire point shoot at the shooter's current target, with
            // no cone check.
            if (ProjectileConfig.SpawnRelativeToTarget == false)
            {
                TryShoot();
                return;
            }

            // Target-relative weapons pick the first cone-valid target when the shooter has none.
            if (shooter.GetCurrentTarget() == null)
            {
                FindViableTarget();
            }

            if (TryShoot() && fireCooldown >= 60f)
            {
                // Reset the fire timer when in-combat to avoid massive burst firing
                fireCooldown = 0f;
            }
        }

        public void SetTarget(OrbitObject target)
        {
            shooter.SetCurrentTarget(target);
        }

        public void FindViableTarget()
        {
            // Takes the first valid target in Targeting order; if none is valid, the current
            // target stays as it is.
            foreach (var target in parentSpaceCraft.Targeting.Targets)
            {
                if (!IsTargetValid(target))
                {
                    continue;
                }

                shooter.SetCurrentTarget(target);
                break;
            }
        }

        public bool IsTargetValid(OrbitObject target)
        {
            // Fire-point weapons accept any target.
            if (ProjectileConfig.SpawnRelativeToTarget == false)
            {
                return true;
            }

            return IsTargetInAttackCone(target);
        }

        public bool IsTargetInAttackCone(OrbitObject target)
        {
            var dirToTarget = (target.Position - HolderTransform.position).normalized;
            var dot = Vector3.Dot(HolderTransform.forward, dirToTarget);
            // Inclusive: a target exactly on the arc edge counts as inside.
            return dot >= ProjectileConfig.ArcDot;
        }

        public Vector3 GetFirePosition(OrbitObject target, bool forValidation = false)
        {
            // Without a fire point, the craft's physics position is the origin in every mode.
            if (ProjectileConfig.FirePosition == null)
            {
                return parentSpaceCraft.Physics.Position;
            }

            // forValidation returns the fire point even for target-relative weapons.
            if (ProjectileConfig.SpawnRelativeToTarget == false || forValidation)
            {
                return ProjectileConfig.FirePosition.position;
            }

            // For target-relative spawning the origin is the target's position, or this craft's
            // when there is no target; LocalOffsetToTarget is rotated by YAngle about up and by a
            // random roll within plus or minus ArcAngleSize.
            var targetOrigin = target != null ? target.Physics.Position : parentSpaceCraft.Physics.Position;

            var predict = PredictMovement && target != null;
            var target_unit_velocity = predict ? target.Physics.VelocityScaled.normalized : Vector3.zero;

            var rotation = (
                Quaternion.AngleAxis(ProjectileConfig.YAngle, Vector3.up) *
                Quaternion.AngleAxis(UnityEngine.Random.Range(-ProjectileConfig.ArcAngleSize,
                    ProjectileConfig.ArcAngleSize),
                    Vector3.forward)
            );

            // With prediction off or no target, the velocity term is zero, so the spot depends
            // only on the origin and the rotated offset.
            return targetOrigin +
                   (predict ? target_unit_velocity : Vector3.zero) * Mathf.Sin(ProjectileConfig.YAngle) +
                   rotation * ProjectileConfig.LocalOffsetToTarget;
        }

        public bool TryShoot(OrbitObject targetOverride = null, bool coneValidated = false)
        {
            // Cleared up front, so a call that takes no shot still clears readiness until the next
            // Tick checks the cooldown again.
            readyToFire = false;

            switch (ProjectileConfig.SpawnRelativeToTarget)
            {
                // With no override, the first target in the cone is used; if no target is in the
                // cone, no shot is taken.
                case true when targetOverride == null:
                {
                    var found = false;
                    foreach (var orbitObject in parentSpaceCraft.Targeting.Targets)
                    {
                        if (!IsTargetInAttackCone(orbitObject))
                        {
                            continue;
                        }

                        targetOverride = orbitObject;
                        found = true;
                        break;
                    }

                    if (!found)
                    {
                        return false;
                    }

                    break;
                }
                // An override outside the cone is replaced by the first cone-valid target.
                case true:
                {
                    if (IsTargetInAttackCone(targetOverride) == false)
                    {
                        var found = false;
                        foreach (var orbitObject in parentSpaceCraft.Targeting.Targets)
                        {
                            if (!IsTargetInAttackCone(orbitObject))
                            {
                                continue;
                            }

                            targetOverride = orbitObject;
                            found = true;
                            break;
                        }

                        if (!found)
                        {
                            return false;
                        }
                    }

                    break;
                }
            }

            // ShootWeapon dereferences the target, so a null override with SpawnRelativeToTarget
            // off falls back to the shooter's current target, and no shot is taken without one.
            if (targetOverride == null)
            {
                targetOverride = shooter.GetCurrentTarget();
            }

            if (targetOverride == null)
            {
                return false;
            }

            ShootWeapon(targetOverride);
            // One interval is spent per firing, however many projectiles the pattern emits.
            fireCooldown -= 1f / FireRate.Value;
            return true;
        }

        public bool TryShoot(Vector3 position, Vector3 direction)
        {
            readyToFire = false;

            ShootWeapon(position, direction);
            // Fires with no target or cone checks.
            fireCooldown -= 1f / FireRate.Value;

            return true;
        }

        public void ForceShootTarget(OrbitObject target)
        {
            // Ignores readiness and does not spend cooldown.
            ShootWeapon(target);
        }

        public void ShootWeapon(OrbitObject target)
        {
            var (shootPosition, shootDirection) = ShootDirection(target);
            ShootWeapon(shootPosition, shootDirection);
        }

        /// <summary>
        /// The current pattern fires one projectile per entry, each entry's direction (given for a
        /// target straight ahead) turned to look along the direction argument.
        /// </summary>
        public void ShootWeapon(Vector3 position, Vector3 direction)
        {
            var shootPosition = position;

            if (CurrentShootingPattern != null)
            {
                foreach (var relativeDirection in CurrentShootingPattern.ProjectileForceDirections)
                {
                    shooter.FireDirectional(localIndex,
                        shootPosition,
                        Quaternion.LookRotation(direction) * relativeDirection);
                }

                return;
            }

            shooter.FireDirectional(localIndex,
                shootPosition,
                direction);
        }

        public Quaternion AccuracyRotationOffset()
        {
            // At Accuracy 100 both angles blend to 0; at 0 they stay within plus or minus
            // SpreadBase degrees; SpreadMax plays no part here.
            var accuracy = Accuracy.Value / 100f;
            var yDeg = UnityEngine.Random.Range(-SpreadBase, SpreadBase);
            var zDeg = UnityEngine.Random.Range(-SpreadBase, SpreadBase);
            yDeg = Mathf.Lerp(yDeg, 0f, accuracy);
            zDeg = Mathf.Lerp(zDeg, 0f, accuracy);
            Quaternion accuracyRotation = Quaternion.AngleAxis(yDeg, Vector3.up) *
                                          Quaternion.AngleAxis(zDeg, Vector3.forward);
            return accuracyRotation;
        }

        public (Vector3, Vector3) ShootDirection(OrbitObject target)
        {
            var shootPosition = GetFirePosition(target);
            // Aims from the spawn spot to the target's position, then adds the accuracy jitter;
            // the target must be non-null.
            var shootRotation = Quaternion.FromToRotation(Vector3.forward, (target.Position - shootPosition).normalized) *
                                AccuracyRotationOffset();

            return (shootPosition, shootRotation * Vector3.forward);
        }

        public List<(Vector3, Vector3)> MultiShotDirectionOffsets(Vector3 spawnPosition, Vector3 targetDirection)
        {
            var result = new List<(Vector3, Vector3)>();
            // Uses the serialized CustomShootPattern, not any override; x is a yaw in degrees
            // about up and y a pitch about left.
            foreach (var relativeDirection in CustomShootPattern.ProjectileForceDirections)
            {
                result.Add((spawnPosition, Quaternion.AngleAxis(relativeDirection.x, Vector3.up)
                                           * Quaternion.AngleAxis(relativeDirection.y, Vector3.left)
                                           * targetDirection));
            }

            return result;
        }

        public void RegisterStats()
        {
            // Each stat is keyed by this type and its field name.
            statCollection = new StatTagCollection
            {
                PrimaryStats = new Dictionary<AccessPath, PrimaryStat>
                {
                    {
                        new AccessPath(typeof(NpcWeapon), nameof(FireRate)),
                        new PrimaryStat(nameof(FireRate), FireRate)
                    },
                    {
                        new AccessPath(typeof(NpcWeapon), nameof(Accuracy)),
                        new PrimaryStat(nameof(Accuracy), Accuracy)
                    },
                    {
                        new AccessPath(typeof(NpcWeapon), nameof(Damage)),
                        new PrimaryStat(nameof(Damage), Damage)
                    },
                    {
                        new AccessPath(typeof(NpcWeapon), nameof(Range)),
                        new PrimaryStat(nameof(Range), Range)
                    },
                    {
                        new AccessPath(typeof(NpcWeapon), nameof(ProjectileSpeed)),
                        new PrimaryStat(nameof(ProjectileSpeed), ProjectileSpeed)
                    }
                },
                DerivedStats = null
            };
        }

        public void ResetPatternOverride()
        {
            customShootPatternOverride = null;
        }

        public void SetPatternOverride(CustomNpcWeaponShootPattern pattern)
        {
            customShootPatternOverride = pattern;
        }

        public void ResetSequenceOverride()
        {
            customShootSequenceOverride = null;
        }

        public void SetSequenceOverride(CustomNpcWeaponShootSequence sequence)
        {
            customShootSequenceOverride = sequence;
        }

        public Vector3 GetExpectedTargetVector(Vector3 spawnPos, OrbitObject target)
        {
            var predict = PredictMovement && target != null;
            // Same spot as the target-relative branch of GetFirePosition, but it returns the unit
            // direction from spawnPos to that spot.
            var targetUnitVelocity = target.Physics.VelocityScaled.normalized;
            var targetOrigin = target.Physics.Position;

            var shootTargetPosition = targetOrigin +
                                      (predict
                                          ? targetUnitVelocity
                                          : Vector3.zero) * Mathf.Sin(ProjectileConfig.YAngle)
                                                          + Quaternion.AngleAxis(ProjectileConfig.YAngle, Vector3.up)
                                                          * Quaternion.AngleAxis(
                                                              UnityEngine.Random.Range(
                                                                  -ProjectileConfig.ArcAngleSize,
                                                                  ProjectileConfig.ArcAngleSize),
                                                              Vector3.forward)
                                                          * ProjectileConfig.LocalOffsetToTarget;

            return (shootTargetPosition - spawnPos).normalized;
        }

        [Serializable]
        public class ProjectileSpawnConfig
        {
            public bool SpawnRelativeToTarget;

            public Transform FirePosition;
            /// <summary>
            /// Offset from the target origin, rotated by YAngle about up and by a random roll
            /// within ArcAngleSize about forward.
            /// </summary>
            public Vector3 LocalOffsetToTarget;

            [Header("Rotation")] public float YAngle;
            /// <summary>
            /// Half-width of the attack cone in degrees, which also bounds the random roll.
            /// </summary>
            [Range(0, 180f)] public float ArcAngleSize;

            /// <summary>
            /// Derived in Init from ArcAngleSize and not serialized.
            /// </summary>
            [NonSerialized] public float ArcDot;
        }
    }
}
