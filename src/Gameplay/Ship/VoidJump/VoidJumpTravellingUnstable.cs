/*
 * Handles the unstable travel phase. On entry it picks a random 5000–14999 ms window and records
 * the network time; UpdateState starts interdiction once that window has passed. OnExit resets
 * both values to -1, and UpdateState skips the check while either is -1. Both values are streamed
 * over Photon, and only a Deactivate signal leaves this state early.
 */
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpTravellingUnstable : VoidJumpState
    {
        public const int MAX_TRAVEL_UNSTABLE_DURATION_MS = 15000; // 15 seconds
        public const int MIN_TRAVEL_UNSTABLE_DURATION_MS = 5000; // 5 seconds

        public int enterTimestamp = -1;
        public int DurationUntilInterdiction = -1;

        public override void OnEnter(VoidJumpState previousState)
        {
            base.OnEnter(previousState);
            // The integer Random.Range excludes its upper bound, so the window is 5000 to 14999
            // ms.
            DurationUntilInterdiction = Random.Range(MIN_TRAVEL_UNSTABLE_DURATION_MS, MAX_TRAVEL_UNSTABLE_DURATION_MS);
            enterTimestamp = GetNetworkTimestamp();
            
            Debug.Log("Play Star Line Animations", voidJumpSystem);
        }

        public override void OnExit( VoidJumpState nextState )
        {
            base.OnExit(nextState);
            enterTimestamp = -1;
            DurationUntilInterdiction = -1;
        }

        public override void UpdateState()
        {
            // -1 marks the state as not entered. Without this guard, -1 + -1 = -2 would be
            // compared against the current time as if it were a real deadline.
            if (DurationUntilInterdiction == -1 || enterTimestamp == -1)
            {
                return;
            }

            // Example: entered at 40000 with a duration of 8000, so interdiction starts once the
            // network time reaches 48000.
            if (enterTimestamp + DurationUntilInterdiction <= GetNetworkTimestamp())
            {
                ChangeState<VoidJumpInterdiction>();
            }
        }

        public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            // The order must match ReadData: two ints.
            stream.SendNext(enterTimestamp);
            stream.SendNext(DurationUntilInterdiction);
        }

        public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            enterTimestamp = (int)stream.ReceiveNext();
            DurationUntilInterdiction = (int)stream.ReceiveNext();
        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {
            switch (signal)
            {
                case VoidJumpSignal.Deactivate: ChangeState<VoidJumpInactive>(); break;
            }
        }
    }
}
