/*
 * Turns the AI's craft to face a target and, once aligned, holds it stopped until it has stayed
 * aligned for LockDuration. Each tick compares the direction to the target with the craft's
 * facing, taken as its forward rotated 90 degrees about down. When the dot product is 0.9999 or
 * more, it issues the stop instruction and adds one simulation tick to the locked time. Otherwise
 * it issues a rotate-towards instruction limited by the controller's rotation speed. Locked time
 * only grows while aligned, and only Reset sets it back to zero.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using Gameplay.Tags;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class ActLockOn : ActBaseMove
    {
        public OrbitObject Target;
        public float LockDuration;

        /// <summary>
        /// Created in Initialize and reused each tick; only its TargetRotation changes.
        /// </summary>
        public FIStopAndRotateTo rotateTowardsInstruction;
        public FIStop stopInstruction;
        public float currentLockedTime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            rotateTowardsInstruction = new FIStopAndRotateTo();
            stopInstruction = new FIStop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            var orbit = ai.OrbitObject;
            // Uses the fixed simulation period rather than frame time, so locked time counts
            // simulation ticks.
            var deltaTime = ai.simulationTickPeriod;

            Vector3 directionToLookAt = Target.Physics.Position - orbit.Physics.Position;
            // Facing is forward turned 90 degrees about down; the rotation step below turns back
            // by 90 degrees about up.
            Vector3 currentDirection = Quaternion.AngleAxis(90, Vector3.down) * orbit.transform.forward;

            // A dot product of 0.9999 corresponds to about 0.8 degrees between the two directions.
            if (Vector3.Dot(directionToLookAt.normalized, currentDirection) >= 0.9999f)
            {
                FlyBy(stopInstruction);

                // Time accumulates over aligned ticks only; misaligned ticks do not reset it.
                currentLockedTime += deltaTime;          
                
                State = ActionState.Doing;
            }
            else
            {
                var directionRotationFrom = Quaternion.FromToRotation(currentDirection, directionToLookAt);
                // Moves the full turn toward identity by at most RotationSpeed times deltaTime
                // degrees; a controller that is not MovementControllerHumanlike gives a step of 0,
                // so the full turn is kept.
                var directionRotation = Quaternion.RotateTowards(directionRotationFrom, Quaternion.identity, (Controller is MovementControllerHumanlike mover ? mover.RotationSpeed : 0f) * deltaTime);
                var directionTo = Quaternion.AngleAxis(90, Vector3.up) * directionRotation * currentDirection;
                rotateTowardsInstruction.TargetRotation = Quaternion.LookRotation(directionTo);
                FlyBy(rotateTowardsInstruction);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsDone()
        {
            return currentLockedTime >= LockDuration;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            Target = null;
            State = ActionState.Idle;

            // Clearing locked time lets a reused action lock on again for the full duration.
            currentLockedTime = 0f;
        }
    }
}
