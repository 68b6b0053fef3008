/*
 * Waits for the ship to come into range: entering dispatches JumpAligning through Master, each
 * update moves to approachingDestination once IsInRange holds, and releasing the braking switch
 * returns to inactive. Network data adds nothing beyond the base.
 */
using Photon.Pun;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpAligning : VoidJumpState
    {
        public override void OnEnter(VoidJumpState previousState)
        {
            voidJumpSystem.Master.Dispatch(VoidJumpEvent.JumpAligning);
        }

        public override void OnExit(VoidJumpState nextState)
        {

        }

        public override void UpdateState()
        {
            if (voidJumpSystem.IsInRange)
            {
                voidJumpSystem.SetState(voidJumpSystem.approachingDestination);
            }
        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {
            // Every other signal is ignored in this state.
            switch (signal)
            {
                case VoidJumpSignal.BreakingSwitchReleased:
                    voidJumpSystem.SetState(voidJumpSystem.inactive);
                    break;
            }
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);
        }
    }
}
