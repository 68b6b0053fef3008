/*
 * Timed approach: entering dispatches JumpApproachSector and stamps the server time, updates move
 * on to voidJump after more than 6000 ms, and releasing the braking switch drops back to aligning.
 * The entry stamp travels with the state data so receivers time from the same moment.
 */
using Photon.Pun;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpApproachingDestination : VoidJumpState
    {
        public const int APPROACHING_DESTINATION_TIME_MS = 6000;

        public int enterTimestamp;

        public override void OnEnter(VoidJumpState previousState)
        {
            voidJumpSystem.Master.Dispatch(VoidJumpEvent.JumpApproachSector);

            enterTimestamp = PhotonNetwork.ServerTimestamp;
        }

        public override void OnExit(VoidJumpState nextState)
        {

        }

        public override void UpdateState()
        {
            // Example: enter 10000 and now 16001 give 6001, so the state moves on; at exactly 6000
            // it waits another update.
            int elapsedMs = PhotonNetwork.ServerTimestamp - enterTimestamp;

            if (elapsedMs > APPROACHING_DESTINATION_TIME_MS)
            {
                voidJumpSystem.SetState(voidJumpSystem.voidJump);
            }
        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {
            switch (signal)
            {
                case VoidJumpSignal.BreakingSwitchReleased:
                    voidJumpSystem.SetState(voidJumpSystem.aligning);
                    break;
            }
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.WriteData(stream, info);

            stream.SendNext(enterTimestamp);
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            base.ReadData(stream, info);

            // A value that is not an int leaves the previous stamp in place.
            if (stream.ReceiveNext() is int value)
            {
                enterTimestamp = value;
            }
        }

    }
}
