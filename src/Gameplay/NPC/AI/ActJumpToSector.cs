/*
 * Drives an NPC void jump as an action: it tracks the jump phase the spacecraft reports and
 * finishes when that phase reaches Finished. Initialize reads charge and jump speeds from the
 * shared DataVoidJump and subscribes to the spacecraft's phase-change and end-of-jump events;
 * OnActionEnd unsubscribes them, so each Initialize needs a matching OnActionEnd. Phase and
 * progress values are written to and read from the Photon stream in the same order. When the craft
 * reports the end of the jump, ResetAct puts it back at its jump origin, clears the void-jump
 * destination and returns its jump state to Idle.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using FMODUnity;
using Photon.Pun;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using EventHandler = Opsive.Shared.Events.EventHandler;
using Random = UnityEngine.Random;

namespace Gameplay.NPC.AI
{
    public partial class ActJumpToSector : ActBaseMove
    {
        public DataVoidJump voidJumpData;
        /// <summary>
        /// Set from the craft's ImpulseJumping state by a numeric cast, so Charging, Jumping,
        /// Arriving and Finished must line up with the StateType values of the same number.
        /// </summary>
        public JumpPhase CurrentJumpPhase;
        public float chargeSpeed;
        public float chargingProgress;
        public float jumpSpeed;
        public float jumpingProgress;
        public SpaceCraft spaceCraft;
        public GameSessionSector TargetSector;
        public GameSessionSector OriginSector;
        public bool JumpIntoSpecificPosition;
        public Vector3 DeparturePosition;
        public Vector3 ArrivalPosition;

        public GameObject sectorEntryObject;

        public Action<VoidJumpInstanceData> PhaseChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            // Looked up from shared data only when no instance is serialized on the action.
            voidJumpData ??= GetSharedData<DataVoidJump>();
            chargeSpeed = voidJumpData.ChargeSpeed;
            jumpSpeed = voidJumpData.JumpSpeed;
            spaceCraft = ai.SpaceCraft;
            spaceCraft.OnJumpPhaseChanged += NotifyJumpPhaseChange;
            spaceCraft.OnEndOfJump += NotifyEndOfJumpInternal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Tick()
        {
            AdvanceJump();
            State = IsDone()
                ? ActionState.Done
                : ActionState.Doing;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyJumpPhaseChange(ImpulseJumping.StateType newState)
        {
            CurrentJumpPhase = (JumpPhase)newState;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnActionEnd()
        {
            spaceCraft.OnJumpPhaseChanged -= NotifyJumpPhaseChange;
            spaceCraft.OnEndOfJump -= NotifyEndOfJumpInternal;
            // Forcing Finished makes IsDone true after the action ends, even if the craft never
            // reported that phase.
            CurrentJumpPhase = JumpPhase.Finished;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyEndOfJumpInternal()
        {
            ResetAct();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDoneCharging()
        {
            // Progress runs toward 1; a value of 1 or more means the phase is complete.
            return chargingProgress >= 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsDoneJumping()
        {
            return jumpingProgress >= 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsDone()
        {
            return CurrentJumpPhase == JumpPhase.Finished;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SkipCharging()
        {
            // Raises the charge speed to a fixed 5 in place of the data value; chargingProgress
            // itself is not changed here.
            chargeSpeed = 5;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Reset()
        {
            // Only State is reset; phase, progress and event subscriptions keep their values.
            State = ActionState.Idle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            // The order of writes must match ReadData: phase as int, then charge speed, charge
            // progress, jump speed and jump progress.
            stream.SendNext((int)CurrentJumpPhase);
            stream.SendNext(chargeSpeed);
            stream.SendNext(chargingProgress);
            stream.SendNext(jumpSpeed);
            stream.SendNext(jumpingProgress);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            // The phase arrives boxed as an int and is unboxed before the enum cast.
            CurrentJumpPhase = (JumpPhase)(int)stream.ReceiveNext();
            chargeSpeed = (float)stream.ReceiveNext();
            chargingProgress = (float)stream.ReceiveNext();
            jumpSpeed = (float)stream.ReceiveNext();
            jumpingProgress = (float)stream.ReceiveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetAct()
        {
            // Back to Charging, so IsDone stays false until a new Finished phase arrives.
            CurrentJumpPhase = JumpPhase.Charging;
            spaceCraft.VoidJumpController.RemoveDestination();
            spaceCraft.Physics.Position = spaceCraft.JumpOrigin;
            // The intended destination keeps its other data but takes the craft's current sector.
            spaceCraft.JumpController.IntendedDestination =
                spaceCraft.JumpController.IntendedDestination.SetSector(spaceCraft.Sector.ID);
            spaceCraft.Physics.transform.localScale = Vector3.one * spaceCraft.Physics.Scale;
            // This 0.1 is also used as the view's uniform scale on the next line.
            spaceCraft.Movement.moveSpeed = 0.1f;
            View.transform.localScale = Vector3.one * spaceCraft.Movement.moveSpeed;
            spaceCraft.ImpulseJumping.ChangeState(ImpulseJumping.StateType.Idle);
        }

        public enum JumpPhase
        {
            Charging,
            Jumping,
            Arriving,
            Finished
        }
    }
}
