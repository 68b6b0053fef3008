/*
 * Fires a fixed number of volleys from a listed set of the shooter's weapons while a target is
 * within range. The first listed index picks the weapon whose range, scaled by
 * CanShootRangeMultiplier and squared, gates every tick through TargetInRange; when the target
 * leaves that range the action turns Done. On each in-range tick, every listed weapon that is
 * readyToFire fires one directional shot and spends one shot interval of its cooldown, optionally
 * aimed with a lead rotation. Any tick with at least one shot counts as a volley. IsDone compares
 * the volley count with AmountVolleysToFire, and Reset zeroes it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using SYSALIN.Space.Projectiles;
using DG.Tweening;
using Gameplay.NPC;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay.NPC.AI
{
    public partial class ActLimitedVolleyAttack : BaseAction
    {
        public NpcShooter shooter;
        public OrbitObject Target;
        /// <summary>
        /// IsDone is true once volleysFired reaches this value; 0 or less makes the action done
        /// from the start.
        /// </summary>
        public int AmountVolleysToFire;
        /// <summary>
        /// Only the first entry sets the range, but every entry is fired; the foreach in Tick needs
        /// a non-null list.
        /// </summary>
        public List<int> WeaponsToFireIndices;

        /// <summary>
        /// The foreach in Tick declares its own weaponIndex; this field only drives the range and
        /// the check in TargetInRange.
        /// </summary>
        public int weaponIndex;

        public float fireRangeSq;

        public int volleysFired;
        /// <summary>
        /// Multiplies FireRate before the cooldown spend: at FireRate 4, factor 1 takes 0.25 off
        /// fireCooldown per shot and factor 2 takes 0.125.
        /// </summary>
        public float FireRateFactor = 1.0f;

        public bool PredictMovement;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            shooter = ai.SpaceCraft.ArmedSpacecraft.NpcShooter;
            // The range is fixed here; changing WeaponsToFireIndices later needs another
            // UpdateFiredProjectile call.
            UpdateFiredProjectile();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateFiredProjectile()
        {
            if (WeaponsToFireIndices != null && WeaponsToFireIndices.Count > 0)
            {
                weaponIndex = WeaponsToFireIndices[0];
            }
            else
            {
                weaponIndex = 0;
            }

            // An index past the end of the list or an empty weapon slot gives range 0, so no
            // target counts as in range and the action ends on its first tick.
            if (weaponIndex < shooter.Weapons.Count && shooter.Weapons[weaponIndex] != null)
            {
                var weapon = shooter.Weapons[weaponIndex];
                fireRangeSq = weapon.Range.Value * weapon.CanShootRangeMultiplier;
                fireRangeSq *= fireRangeSq;
            }
            else
            {
                fireRangeSq = 0;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            var currentTarget = TargetInRange();
            if (currentTarget == false)
            {
                if (State != ActionState.Done)
                {
                    State = ActionState.Done;
                }

                return;
            }

            State = ActionState.Doing;

            bool fired = false;
            foreach (var weaponIndex in WeaponsToFireIndices)
            {
                var weapon = shooter.Weapons[weaponIndex];
                // readyToFire is set by the weapon's own Tick once its cooldown covers one shot
                // interval.
                if (weapon.readyToFire == false)
                {
                    continue;
                }

                var fireRate = weapon.FireRate.Value;
                fireRate *= FireRateFactor;
                
                // Same cooldown spend as NpcWeapon.TryShoot, scaled by FireRateFactor.
                weapon.fireCooldown -= 1f / fireRate;
                var shootRotation = weapon.ProjectileConfig.FirePosition.rotation;

                // Projects the offset and relative velocity to the target onto the agent's right,
                // top and forward axes. From these it estimates a time to collision as distance
                // over relative speed, and turns that into a lead angle that bends the aim. With
                // zero relative speed the time is 0, the lead angle is 0 and the shot looks
                // straight along the offset.
                if (PredictMovement && Target != null)
                {
                    var targetOrigin = Target.Physics.Position;

                    var lookOutDir = ai.MyAgent.forward;
                    var lookOutUp = ai.MyAgent.up;

                    var right = Vector3.Cross(lookOutUp, lookOutDir).normalized;
                    var top = Vector3.Cross(lookOutDir, right).normalized;

                    var localTarget = targetOrigin - shooter.OrbitObject.Position;
                    var localTargetVelocity =  Target.Physics.Velocity - shooter.OrbitObject.Physics.Velocity;

                    var x = Vector3.Dot(localTarget, right);
                    var y = Vector3.Dot(localTarget, top);
                    var z = Vector3.Dot(localTarget, lookOutDir);
                    var localTargetVector = new Vector3(x, y, z);
                    
                    var localTargetDistance = localTargetVector.magnitude;

                    var x1 = Vector3.Dot(localTargetVelocity, right);
                    var y1 = Vector3.Dot(localTargetVelocity, top);
                    var z1 = Vector3.Dot(localTargetVelocity, lookOutDir);
                    var localTargetDir = new Vector3(x1, y1, z1);

                    var localChasingProjectileVelocityDir = (localTarget - shooter.OrbitObject.Position).normalized;
                    // Projectile speed is read from either a RealtimeProjectile or a
                    // DirectionalProjectile component.
                    var localChasingProjectileVelocityLength = weapon.Projectile.Component is RealtimeProjectile chasingProjectile ? chasingProjectile.speed : (weapon.Projectile.Component as DirectionalProjectile).speed;
                    var localChasingProjectileVelocity = localChasingProjectileVelocityDir * localChasingProjectileVelocityLength;

                    var localTargetRelativeSpeed = (localTargetDir - localChasingProjectileVelocity).magnitude;

                    var timeToCollision = localTargetRelativeSpeed > 0 ? localTargetDistance / localTargetRelativeSpeed : 0f;
                    var complimentAngle = Vector3.Angle(localChasingProjectileVelocityDir, localTargetDir.normalized);

                    // Clamp01 keeps the Asin argument between 0 and 1, so leadAngle lies between 0
                    // and pi/2 radians.
                    var leadAngle = Mathf.Asin(Mathf.Clamp01(Mathf.Sin(complimentAngle) * localChasingProjectileVelocityLength * timeToCollision /
                                      localTargetDistance));

                    var dampenedComponentX = Mathf.Sin(leadAngle) * Mathf.Cos(leadAngle) * Vector3.right;
                    var dampenedComponentY = Mathf.Sin(leadAngle) * Mathf.Sin(leadAngle) * Vector3.up;

                    // Converted from radians to degrees for AngleAxis; a lead angle of 0 makes
                    // both turns 0 and the rotation identity.
                    var dampenedOffset2 = Quaternion.AngleAxis(Mathf.Rad2Deg * dampenedComponentX.x, Vector3.right) * Quaternion.AngleAxis(Mathf.Rad2Deg * dampenedComponentY.y, Vector3.up);

                    // Uses top as the up vector, so the shot looks along the rotated offset to the
                    // target.
                    shootRotation = Quaternion.LookRotation(dampenedOffset2 * localTarget.normalized, top);
                }

                var shootPosition = weapon.ProjectileConfig.FirePosition.position;

                shooter.FireDirectional(weapon.localIndex,
                    shootPosition,
                    shootRotation * Vector3.forward);
                fired = true;
            }

            // One volley a tick in which any listed weapon fired.
            if (fired)
                volleysFired++;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TargetInRange()
        {
            // An index outside the weapon list ends the action in the same way as an out-of-range
            // target.
            if (weaponIndex < 0 || weaponIndex >= shooter.Weapons.Count)
            {
                return false;
            }

            if (Target == null || Target.Transform == null)
            {
                return false;
            }

            var distSqr = (shooter.transform.position - Target.Transform.position).sqrMagnitude;
            return distSqr < fireRangeSq;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsDone()
        {
            return volleysFired >= AmountVolleysToFire;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            Target = null;
            State = ActionState.Idle;
            // Zeroing the count lets a reused action fire its full set of volleys again.
            volleysFired = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
        }
    }
}
