/*
 * Static helpers for weapon code: spawning networked projectiles, aiming ahead of moving targets,
 * filtering and ranking targets, area destruction, line-of-sight tests and turn geometry. Target
 * filters combine distance and angle tests with faction hostility from the library's loot data.
 * Ranking then picks the closest, the most forward or the highest tag priority. Many methods read
 * scene singletons such as SpaceController, GameTransform and Library, so they need a loaded
 * scene.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Carryables;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Ship.Hull;
using SYSALIN.Utils;
using Gameplay.CompositeWeapons;
using Gameplay.Damage;
using Gameplay.Ship;
using Gameplay.Tags;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Character;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using UnityEngine;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Space.Projectiles;

namespace SYSALIN.Ship.Modules.Weapons
{
    using Ship = SYSALIN.Space.PlayerControlledShip;

    public static partial class ProjectileUtils
    {
        /// <summary>
        /// Spawns a Projectile into the scene and sets its forces into motion to make it fire.
        /// </summary>
        public static LegacyWeaponProjectile FireProjectile(SpaceCraft ownerSpaceCraft, CloneStarObjectRef projectileRef, Vector3 pos, Quaternion rot,
            Player playerWhoFired, Dictionary<byte, object> instantiationData = null)
        {
            // PhotonNetwork.Instantiate spawns the projectile over the network from the resource
            // path, and the spawned object must carry LegacyWeaponProjectile.
            var projectile = PhotonNetwork.Instantiate(projectileRef.ResourcePath, pos, rot) // instantiate projectile shell
                .GetComponent<LegacyWeaponProjectile>();

            // The projectile is initialized only when instantiation data is given; otherwise it is
            // returned as spawned.
            if (instantiationData != null)
            {
                projectile.Initialize(instantiationData);
            }

            return projectile;
        }

        public static LegacyWeaponProjectile FireProjectileAtTarget(SpaceCraft ownerSpaceCraft, IOrbitObject targetOrbitObject, CloneStarObjectRef projectileRef,
            Vector3 pos, Quaternion rot, Player playerWhoFired = null, Dictionary<byte, object> instantiationData = null)
        {
            // instantiate projectile shell
            var projectile =
                PhotonNetwork.Instantiate(projectileRef.ResourcePath, pos, rot).GetComponent<LegacyWeaponProjectile>();

            // Instantiation data takes the place of Init, so with data the target argument is not
            // applied here. Owner is set in both cases.
            if (instantiationData != null)
                projectile.Initialize(instantiationData);
            else
                projectile.Init(targetOrbitObject, ownerSpaceCraft); // set it to go towards the target

            projectile.Owner = ownerSpaceCraft;

            return projectile;
        }

        /// <summary>
        /// Estimates the position a projectile should be aimed towards to hit a moving target with the desired projectile speed from the projectile origin.
        /// </summary>
        /// <remarks>
        /// Equation and Code credit: https://discussions.unity.com/t/trying-to-shoot-projectile-at-moving-target/85782/2
        /// </remarks>
        /// <param name="origin">The position the projectile will launch from.</param>
        /// <param name="targetPosition">The position of the moving target.</param>
        /// <param name="targetVelocity">The current velocity of the moving target.</param>
        /// <param name="projectileSpeed">The speed of the projectile.</param>
        /// <returns>The point in the direction the projectile must be aimed at, in order to hit a moving target.</returns>
        public static Vector3 PointAheadOfMovingTarget(Vector3 origin, Vector3 targetPosition, Vector3 targetVelocity, float projectileSpeed)
        {
            var toTarget = targetPosition - origin;

            // The intercept time t solves |toTarget + targetVelocity·t| = projectileSpeed·t, i.e.
            // a·t² + b·t + c = 0 with these coefficients. a is negative when the projectile is
            // faster than the target.
            var a = Vector3.Dot(targetVelocity, targetVelocity) - projectileSpeed * projectileSpeed;
            var b = 2 * Vector3.Dot(targetVelocity, toTarget);
            var c = Vector3.Dot(toTarget, toTarget);

            // The roots are p ± q. Example: a still target 10 units away with speed 5 gives a =
            // -25, b = 0, c = 100, p = 0 and q = 100 / -50 = -2, so t1 = 2 and t2 = -2.
            var p = -b / (2 * a);
            // A negative discriminant, where the speed cannot catch the target, makes q NaN, and
            // the NaN carries into the returned point.
            var q = Mathf.Sqrt(b * b - 4 * a * c) / (2 * a);

            float time;
            float t1 = p - q;
            float t2 = p + q;
            // t2 is taken only when it is positive and smaller than t1; otherwise t1 stands, even
            // if negative. In the example t2 = -2 fails, so time = 2 s and the aim point is the
            // target itself.
            if (t1 > t2 && t2 > 0)
            {
                time = t2;
            }
            else time = t1;

            // The ray shows the target velocity from the floating-origin adjusted origin for ten
            // seconds. It is drawn only when FloatingOriginPhysics exists.
            if (FloatingOriginPhysics.instance != null)
                Debug.DrawRay(FloatingOriginPhysics.GetAdjustedPosition(origin),
                    targetVelocity, Color.red, 10); // visualize prediction
            return targetPosition + targetVelocity * time;
        }

        public static void SetCollisionIgnores(SpaceCraft ownerSpaceCraft, LegacyWeaponProjectile projectile)
        {
            // Every collider under the owner, nested children included, is passed to the
            // projectile's IgnoreCollider.
            var components = ownerSpaceCraft.GetComponentsInChildren<Collider>();
            var rb = ownerSpaceCraft.GetComponent<Rigidbody>();

            foreach (var ownerCollider in components)
            {
                projectile.IgnoreCollider(ownerCollider);
            }
        }

        public static void DoExplosionDamage(OrbitObject sourceOrbitObject, float explosionDamage, float radius,
            DamageType damageType, OrbitObject owner = null)
        {
            // Nothing happens unless both a source and an owner are given.
            if (sourceOrbitObject == null || owner == null)
            {
                return;
            }

            // Find Explosion Targets
            var orbitObjects = new List<OrbitObject>();
            // The scene list is copied first, so the removals below leave SpaceController's own
            // list untouched.
            orbitObjects.AddRange(SpaceController.Instance.orbitObjects);
            orbitObjects.RemoveAll(x => x == null);
            orbitObjects.RemoveAll(x => x.IsPendingDestroy);
            var sourcePosition = sourceOrbitObject.transform.position;
            // Where is lazy, so this distance filter runs during the loop below.
            var allTargets = orbitObjects.Where(x => Vector3.Distance(sourcePosition, x.transform.position) <= radius);

            // Do Chain Reaction
            foreach (var other in allTargets)
            {
                // A target must lie within the radius of both the source and the owner; both
                // checks count the boundary as inside.
                if (IsInBlastRadius(owner, other, radius))
                {
                    // Each object that passes gets the fatal damage from DestroyProjectile,
                    // whatever kind of object it is.
                    DestroyProjectile(other, sourceOrbitObject, damageType);
                }
            }
        }

        public static IDamageReceiver GetValidPointDefenseTargets(SpaceCraft source,
            WeaponPivot pivot, float trackingRange, List<IDamageReceiver> excludeList)
        {
            // excludeList goes to the range search and is also checked again for each collider
            // below.
            var colliders = SpaceController.Instance.FindTargetsInRange(trackingRange,
                pivot.transform.position, ignoreList: excludeList);
            // Null or empty search results return null before any faction lookup.
            if (colliders == null || colliders.Length == 0) return null;

            var sourceFac = source.GetComponentInParent<IFactionHolder>();
            var validTargets = new List<IDamageReceiver>();
            var liData = Library.instance.LootImplementationData;
            foreach (var collider in colliders)
            {
                // The checks short-circuit left to right: turret constraints at this distance, an
                // IDamageReceiver component, not excluded, and not a player-controlled ship (the
                // Ship alias).
                if (IsInTurretFiringConstraints(pivot, Vector3.Distance(pivot.transform.position, collider.transform.position))
                    && collider.TryGetComponent<IDamageReceiver>(out var damagable)
                    && (excludeList == null || !excludeList.Contains(damagable))
                    && !(damagable is Ship) && !damagable.GetComponent<Ship>()) // Ignore big ships until they are close
                {
                    // The faction filter runs only when both loot data and the source's faction
                    // holder exist. Targets without a faction holder are kept; only factions known
                    // to be non-hostile are skipped.
                    if (liData != null && sourceFac != null)
                    {
                        var faction = damagable.GetComponentInParent<IFactionHolder>();
                        if (faction != null && !liData.IsHostile(sourceFac.Faction, faction.Faction))
                        {
                            continue;
                        }
                    }

                    validTargets.Add(damagable);
                }
            }
            if (validTargets.Count == 0) return null;

            // The closest of the remaining targets wins, and on equal distance the earlier
            // collider in the search order is kept.
            return GetClosestTarget(validTargets, pivot.transform.position);
        }

        public static bool IsHigherPriorityTarget(ITaggable target, int currentTargetPriority, out int priority)
        {
            priority = GetTargetPriority(target);
            // Equal priority is not higher; only a strictly larger value wins.
            return priority > currentTargetPriority;
        }

        public static bool IsHigherPriorityWeaponTarget(WeaponTarget weaponTarget, int currentTargetPriority, out int priority)
        {
            priority = GetTargetPriority(weaponTarget);

            if (priority > currentTargetPriority) return true;
            if (priority < currentTargetPriority) return false;

            // On equal tag priority, the target's HostilePriority is compared with the
            // WeaponTarget.hostilePriorites entry at the current priority index.
            return weaponTarget.HostilePriority > WeaponTarget.hostilePriorites[currentTargetPriority];
        }

        public static int GetTargetPriority(ITaggable target)
        {
            // A WeaponTarget tag uses the object's own WeaponTaggingPriority, so the object must
            // be a WeaponTarget. ObjectiveHighlight scores 2 and anything else 1, so an untagged
            // target never outranks a highlighted one.
            return target.HasTag(GalacticHubTagTypesList.Instance.WeaponTarget)
                ? (target as WeaponTarget).WeaponTaggingPriority
                : target.HasTag(GalacticHubTagTypesList.Instance.ObjectiveHighlight) ? 2 : 1;
        }

        public static bool ValidTarget(Vector3 sourcePosition, SpaceCraft mySpaceCraft, IBaseObject target,
            float minRange, float maxRange, WeaponPivot weaponPivot = null)
        {
            var targetPosition = target.transform.position;
            var weaponRange = Vector3.Distance(sourcePosition, targetPosition);

            // Rejection needs all three: the distance is outside the min/max range, a pivot is
            // given, and the pivot's firing constraints also reject. Passing either limit is
            // enough to go on.
            if (!IsWithinTargetingConstraints(weaponRange, minRange, maxRange)
                && weaponPivot != null && !IsInTurretFiringConstraints(weaponPivot, weaponRange))
            {
                DrawNoisyDebugRay(sourcePosition, targetPosition, Color.yellow);
                return false;
            }

            // Targets that are not an IDamageReceiver are rejected before any faction lookup.
            if (target is IDamageReceiver != true)
            {
                DrawNoisyDebugRay(sourcePosition, targetPosition, Color.grey);
                return false;
            }

            // No sense on shooting our friends
            var libraryData = Library.instance.LootImplementationData;
            if (libraryData != null)
            {
                var damagable = target as IDamageable;
                var allegiance = damagable.GetComponentInParent<IFactionHolder>();
                // With loot data present, a target without a faction holder is rejected along with
                // a friendly one.
                if (allegiance == null || libraryData.IsFriendly(allegiance.Faction, mySpaceCraft.Faction))
                {
                    return false;
                }
            }

            // This forward test reads weaponPivot, so a pivot is required for any target that gets
            // this far. Targets that IsAngleLessThan90Degrees rejects relative to the pivot's
            // forward are dropped.
            if (!ExtendedMath.IsAngleLessThan90Degrees(weaponPivot.transform.forward, targetPosition - sourcePosition))
            {
                DrawNoisyDebugRay(weaponPivot.transform.position, targetPosition, Color.cyan);
                return false;
            }

            // Accepted targets get a ray coloured by the receiver's current targeting state.
            DrawNoisyDebugRay(weaponPivot.transform.position, targetPosition,
                (target as IDamageReceiver).CurrentTargetingState.Result);
            return true;
        }

        public static IDamageReceiver GetClosestTarget(List<IDamageReceiver> validTargets, Vector3 fromPosition)
        {
            // A linear scan with a strict less-than keeps the earlier entry on equal distances.
            // The list must not be empty, since an index into it is always returned.
            var bestDistance = Mathf.Infinity;
            var bestIndex = 0;
            for (int i = 0; i < validTargets.Count; i++)
            {
                var iTarget = validTargets[i];
                var iDistToPivot = Vector3.Distance(iTarget.Transform.position, fromPosition);
                if (iDistToPivot < bestDistance)
                {
                    bestDistance = iDistToPivot;
                    bestIndex = i;
                }
            }

            return validTargets[bestIndex];
        }

        public static IDamageReceiver GetClosestAndForwardTarget(List<IDamageReceiver> validTargets, Vector3 fromPosition, Vector3 forwardDirection)
        {
            var bestDistance = Mathf.Infinity;
            // bestIndex starts at 0, so if no target lies forward the first entry is returned
            // anyway.
            var bestIndex = 0;
            for (int i = 0; i < validTargets.Count; i++)
            {
                var iTarget = validTargets[i];
                var iPosition = iTarget.Transform.position;
                var iDistToPivot = Vector3.Distance(iPosition, fromPosition);
                if (iDistToPivot < bestDistance
                    && ExtendedMath.IsAngleLessThan90Degrees(forwardDirection, iPosition - fromPosition))
                {
                    bestDistance = iDistToPivot;
                    bestIndex = i;
                }
            }

            return validTargets[bestIndex];
        }

        public static bool IsInBlastRadius(OrbitObject thisObject, OrbitObject otherObject, float blastRadius)
        {
            var worldDistance = Vector3.Distance(thisObject.transform.position,
                otherObject.transform.position);
            // A distance exactly equal to blastRadius counts as inside.
            return worldDistance <= blastRadius;
        }


        public static void DestroyProjectile(IDamageReceiver target, OrbitObject source, DamageType damageType)
        {
            // A health change of negative infinity is sent through ReceiveDamage.
            var negativeInfiniteHp = new HealthUpdateData(Mathf.NegativeInfinity);
            target.ReceiveDamage(negativeInfiniteHp, source, damageType);
        }

        /// <summary>
        /// Uses a combination of raycasting and predicted position of our ship in one second to determine line-of-sight
        /// </summary>
        public static bool HasLineOfSight(Vector3 sourcePosition, OrbitObject target, float offset = 100.0f)
        {
            var targetPos = target.transform.position;
            // This predicts the player's ship one second ahead, not the target, and shifts the
            // result into floating-origin space. midPos then sits 75% of the way from that point
            // to the target.
            var futurePos = FloatingOriginUtils.GetAdjustedPosition(PredictShipMovement(GameTransform.instance.playerShip, 1f));
            var midPos = Vector3.Lerp(futurePos, targetPos, 0.75f);

            DrawNoisyDebugRay(sourcePosition, sourcePosition + ((midPos - sourcePosition).normalized * offset), Color.white);

            // Each ray reaches only offset units, so no hit, or a hit beyond that, counts as
            // clear. A hit blocks unless its collider has a Ship component and no character
            // locomotion, so characters and non-ship objects block sight.
            if (Physics.Raycast(sourcePosition, (midPos - sourcePosition).normalized, out RaycastHit hitMid, offset))
                if (!hitMid.collider.TryGetComponent(out Ship _) || hitMid.collider.TryGetComponent(out UltimateCharacterLocomotion _))
                    return false;

            var tgtDir = (targetPos - sourcePosition).normalized;

            DrawNoisyDebugRay(sourcePosition, sourcePosition + tgtDir.normalized * offset, Color.white);

            // The same test runs along the direct line to the target; both rays must pass for
            // true.
            if (Physics.Raycast(sourcePosition, (targetPos - sourcePosition).normalized, out RaycastHit hitTgt, offset))
                if (!hitTgt.collider.TryGetComponent(out Ship _) || hitTgt.collider.TryGetComponent(out UltimateCharacterLocomotion _))
                    return false;

            return true;
        }

        public static Vector3 PredictShipMovement(SpaceCraft target, float predictTime)
        {
            // Straight-line extrapolation: a velocity of (0, 0, 50) over 1 s puts the ship 50
            // units ahead, with turning and acceleration ignored.
            var futurePos = target.transform.position + target.rigidBody.velocity * predictTime;

            return futurePos;
        }

        /// <summary>
        /// Predict the angular distance a SpaceCraft will travel in the next unit of time.
        /// </summary>
        /// <param name="turnSpeed">Turn speed of the ship in Degrees/Second</param>
        /// <param name="predictTime">The duration of time we are predicting ahead.</param>
        /// <returns>Degrees moved around the turn circle</returns>
        public static float GetDegreesMovedAroundCircle(float turnSpeed, float predictTime)
        {
            // arc length = distance traveled
            return (turnSpeed * predictTime); // Degrees
        }

        /// <summary>
        /// Calculate the radius of a circle from its circumference with PI
        /// </summary>
        /// <param name="moveUnitsPerSecond"> Circumference of the SpaceCraft</param>
        /// <param name="degreesTurnedPerSecond">Turn speed of the SpaceCraft in Degrees/Second</param>
        /// <returns>Radius of the circle in Unity World units</returns>
        public static float GetTurnCircleRadius(float moveUnitsPerSecond, float degreesTurnedPerSecond)
        {
            // Example: 100 units/s at 90°/s is about 1.571 rad/s, which gives a radius of about
            // 63.7 units.
            var radiansTurnedInSecond = Mathf.Deg2Rad * degreesTurnedPerSecond;
            // Rates at or below 0.001 rad/s, negative ones included, return 0 instead of a
            // near-infinite radius.
            var turnRadius = radiansTurnedInSecond > 0.001f ? moveUnitsPerSecond / radiansTurnedInSecond : 0;
            return turnRadius;
        }

        public static bool IsProjectileFacingSource(SpaceCraft source, SyncedProjectile projectile, float dotAngle = 0.866f)
        {
            // The projectile's Rigidbody velocity is taken as its heading.
            return IsProjectileFacingSource(source, projectile.transform.position, projectile.GetComponent<Rigidbody>().velocity, dotAngle);
        }

        public static bool IsProjectileFacingSource(SpaceCraft source, Vector3 projectilePosition, Vector3 projectileVelocity, float dotAngle = 0.866f)
        {
            // 0.866 is about cos 30°, so by default the projectile must head within roughly 30° of
            // the line to the source. A zero velocity normalizes to zero and fails.
            return Vector3.Dot((source.transform.position - projectilePosition).normalized, projectileVelocity.normalized) >= dotAngle;
        }

        /// <summary>
        /// Get all possible targets who are alive within a certain distance that are inside a cone
        /// </summary>
        public static List<OrbitObject> GetTargetsInCone(Vector3 payloadPosition, float maxMissileRange, List<OrbitObject> possibleTargets, Vector3 payloadForward)
        {
            // A target passes if it is within 75° of the forward axis or within 1000 units, either
            // one. The result is ordered by angle, smallest first.
            var targetsInCone = possibleTargets
                .Where(possibleTarget => Vector3.Angle(possibleTarget.transform.position - payloadPosition, payloadForward)
                                         <= 75 // Angle of improved validation
                                         || possibleTarget.DistanceTo(payloadPosition) <= 1000) // Distance of any validation
                .OrderBy(x => Vector3.Angle(x.transform.position - payloadPosition, payloadForward))
                .ToList();

            return targetsInCone;
        }

        /// <summary>
        /// Calculates best SpaceObject to lock onto. Will deprioritize the barrel roll enemy's once it's in the barrel rolling state.
        /// </summary>
        /// <param name="possibleTargets"> All possible targets calculated by GetPossibleMissileTargets.</param>
        /// <param name="position"> Current Player missile position for distance calculations.</param>
        /// <returns></returns>
        public static OrbitObject FindBestMissileTargetDistance(List<OrbitObject> possibleTargets, Vector3 position)
        {
            // Sorting by distance first matters: the later OrderByDescending is stable, so targets
            // with equal angles keep the nearer one first.
            var dangerousTargets = possibleTargets.OrderBy(x => Vector3.Distance(position, x.transform.position))
                .ToList();

            // Barrel-rolling targets are used only when every candidate is rolling.
            var targetsNotInBarrelRoll = dangerousTargets.Where(x => !x.IsBarrelRolling).ToList();

            return targetsNotInBarrelRoll.Any() ?
                GetForwardMostTarget(position, targetsNotInBarrelRoll)
                : GetForwardMostTarget(position, dangerousTargets);


            OrbitObject GetForwardMostTarget(Vector3 position, List<OrbitObject> targets)
            {
                var player = GameTransform.instance.playerShip;
                var lookDir = player.CachedTransform.forward;

                // The angle runs from the target back to the position against the player's look
                // direction, so the largest angle marks the target most directly ahead. The list
                // must not be empty.
                return targets.OrderByDescending(x => Vector3.Angle(position - x.transform.position, lookDir)).ToList()[0];
            }
        }

        public static List<OrbitObject> GetPossibleMissileTargets(Vector3 firePosition, float maxMissileRange, TargetLockComponent targetLockComponent, int faction)
        {
            // Get out radius lining payload
            var possibleTargetsRadial = targetLockComponent.GetAllOrbitObjectWithinMissileTracking(firePosition, maxMissileRange);

            var liData = Library.instance.LootImplementationData;
            // Drops the player's ship, any friendly-named object and any faction the loot data
            // does not mark hostile to the given faction. Loot data must exist here.
            return possibleTargetsRadial
                .Where(x => x.transform != GameTransform.instance.playerShip.transform
                            && !x.IsFriendlyName(faction)
                            && liData.IsHostile(faction, x.Faction))
                .ToList();
        }
    }
}
