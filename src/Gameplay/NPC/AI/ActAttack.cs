/*
 * Fires one chosen weapon of this AI's shooter at a target every tick while the target stays
 * within a squared fire range, and finishes as soon as it does not. Initialize takes the shooter
 * and its current fire range. UpdateFiredProjectile can replace that range with the selected
 * weapon's range scaled by CanShootRangeMultiplier. Both store the squared value, so TargetInRange
 * compares squared distances without a square root.
 */
using System;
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
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace Gameplay.NPC.AI
{
    [Serializable]
    public partial class ActAttack : BaseAction
    {
        public NpcShooter Shooter;
        public OrbitObject Target;
        /// <summary>
        /// Index into Shooter.Weapons, used both for ShootTarget and for the range in
        /// UpdateFiredProjectile.
        /// </summary>
        [FormerlySerializedAs("ProjectileIndex")] public int WeaponIndex;

        /// <summary>
        /// Squared range: a range of 40 is stored as 1600.
        /// </summary>
        public float fireRangeSq;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            Shooter = ai.SpaceCraft.ArmedSpacecraft.NpcShooter;
            fireRangeSq = ai.SpaceCraft.ArmedSpacecraft.NpcShooter.CurrentFireRange;
            fireRangeSq *= fireRangeSq;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateFiredProjectile()
        {
            var weapon = Shooter.Weapons[WeaponIndex];
            // Example: Range 100 with multiplier 0.8 gives 80, which is squared to 6400.
            fireRangeSq = weapon.Range.Value * weapon.CanShootRangeMultiplier;
            fireRangeSq *= fireRangeSq;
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

            // State is set to Doing after every shot; the action only becomes Done on a tick where
            // TargetInRange fails.
            Shooter.ShootTarget(WeaponIndex, Target);
            State = ActionState.Doing;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TargetInRange()
        {
            // A missing target or one whose Transform is gone counts as out of range, which ends
            // the action.
            if (Target == null || Target.Transform == null)
            {
                return false;
            }

            // If the shooter's IsInCulture check fails, the target is treated as out of range.
            if (Shooter.IsInCulture() == false)
            {
                return false;
            }

            var shooterTransform = Shooter.transform;
            var distSqr = (shooterTransform.position - Target.Transform.position).sqrMagnitude;
            // Strict comparison: a target exactly at the range is out.
            return distSqr < fireRangeSq;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsDone()
        {
            return State == ActionState.Done;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            Target = null;
            State = ActionState.Idle;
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
