using System;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// Base for void jump states. It is owned by voidJumpSystem, which switches states and feeds
    /// them signals.
    /// </summary>
    public abstract partial class VoidJumpState : IPunSplitSerialize
    {
        // The state machine this state belongs to
        public VoidJumpSystem voidJumpSystem;

        public System.Action OnEntered;
        public System.Action OnExited;

        public virtual void OnEnter(VoidJumpState previousState) { }

        public virtual void OnExit(VoidJumpState nextState) { }

        public abstract void ResolveSignal(VoidJumpSignal signal);

        /// <summary>
        /// OnEnter runs before OnEntered listeners, so listeners see the entered state.
        /// </summary>
        public void EnterState(VoidJumpState previousState)
        {
            OnEnter(previousState);

            OnEntered?.Invoke();
        }

        /// <summary>
        /// The argument is passed straight to OnExit, whose parameter is the next state.
        /// </summary>
        public void ExitState(VoidJumpState previousState)
        {
            OnExit(previousState);

            OnExited?.Invoke();
        }

        /// <summary>
        /// The system this state belongs to, by its short name.
        /// </summary>
        protected VoidJumpSystem System => voidJumpSystem;

        protected GameSessionSector FromSector => voidJumpSystem.FromSector;

        protected GameSessionSector DestinationSector => voidJumpSystem.DestinationSector;

        /// <summary>
        /// The room's shared clock in milliseconds, the same on every client.
        /// </summary>
        protected int GetNetworkTimestamp()
        {
            return PhotonNetwork.ServerTimestamp;
        }

        protected void ChangeState<S>() where S : VoidJumpState
        {
            voidJumpSystem.ChangeActiveState<S>();
        }

        /// <summary>
        /// The stage of the jump this state stands for, by the kind of state: spin-up is the
        /// engines engaging, stable travel the void, unstable travel (exit vector set) the
        /// autopilot, the approach states approaching, spin-down the arrival.
        /// </summary>
        public virtual VoidJumpStateKind StateKind => this switch
        {
            VoidJumpAligning or VoidJumpSpinningUp => VoidJumpStateKind.Engaging,
            VoidJumpTravellingStable or VoidJumpInterdiction => VoidJumpStateKind.Void,
            VoidJumpTravellingUnstable => VoidJumpStateKind.Autopilot,
            VoidJumpApproachingDestination or VoidJumpApproachingExitGame => VoidJumpStateKind.Approaching,
            VoidJumpExitVectorSet => VoidJumpStateKind.ExitHold,
            VoidJumpEndRun => VoidJumpStateKind.Relocating,
            VoidJumpSpinningDown => VoidJumpStateKind.Arriving,
            _ => VoidJumpStateKind.Inactive,
        };

        // The jump steps as the ship's thruster boosters name them, each the stage it falls in.
        public const VoidJumpStateKind JUMP_VISION_ON = VoidJumpStateKind.Engaging;
        public const VoidJumpStateKind CHARGING_ENCOUNTER = VoidJumpStateKind.Void;
        public const VoidJumpStateKind JUMP_ANIMATION = VoidJumpStateKind.Autopilot;
        public const VoidJumpStateKind JUMP_VISION_OFF = VoidJumpStateKind.Approaching;
        public const VoidJumpStateKind CHARGING_ENCOUNTER_ANIMATION = VoidJumpStateKind.ExitHold;
        public const VoidJumpStateKind BACK_TO_NORMAL_ANIMATION_END = VoidJumpStateKind.Relocating;
        public const VoidJumpStateKind OPEN_VOID_MAP = VoidJumpStateKind.FetchSectorState;
        public const VoidJumpStateKind BACK_TO_NORMAL_ANIMATION = VoidJumpStateKind.Arriving;
        public const VoidJumpStateKind JUMP_COMPLETE = VoidJumpStateKind.Inactive;

        public virtual void UpdateState() { }

        public virtual void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {

        }

        public virtual void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {

        }

    }
}
