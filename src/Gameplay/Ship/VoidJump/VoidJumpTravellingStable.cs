/*
 * Handles the stable travel phase. On entry it zeroes spin rates, picks a random 15000–44999 ms
 * window and records the network time. If WillBeUnstable is set, UpdateState moves to spinning
 * down once the window has passed; otherwise the state stays until a Deactivate signal or an
 * outside change. Its fields are streamed over Photon.
 */
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpTravellingStable : VoidJumpState
    {
        public const int MAX_TRAVEL_BEFORE_UNSTABLE_DURATION_MS = 45000; // 45 seconds
        public const int MIN_TRAVEL_BEFORE_UNSTABLE_DURATION_MS = 15000; // 15 seconds

        /// <summary>
        /// OnEnter and OnExit leave this flag alone, so it keeps its value across visits.
        /// </summary>
        public bool WillBeUnstable = false;
        public int enterTimestamp = -1;
        public int DurationUntilUnstable = -1;

        public override void OnEnter(VoidJumpState previousState)
        {
            base.OnEnter(previousState);
            System.SpinRates = Vector3.zero;
            
            Debug.Log("Play Star Line Animations", voidJumpSystem);

            // The integer Random.Range excludes its upper bound, so the largest value is 44999.
            DurationUntilUnstable = Random.Range(MIN_TRAVEL_BEFORE_UNSTABLE_DURATION_MS,
                MAX_TRAVEL_BEFORE_UNSTABLE_DURATION_MS);
            enterTimestamp = GetNetworkTimestamp();
        }

        public override void OnExit( VoidJumpState nextState )
        {
            // OnExit resets both the duration and the timestamp to -1, the values the state has
            // while it is not active.
            DurationUntilUnstable = -1;
            base.OnExit(nextState);
            enterTimestamp = -1;

        }

        public override void UpdateState()
        {
            // Example: entered at 20000 with a duration of 30000, so spinning down starts at 50000
            // or later, and only if WillBeUnstable is true.
            if (WillBeUnstable && DurationUntilUnstable <= (GetNetworkTimestamp() - enterTimestamp))
            {
                ChangeState<VoidJumpSpinningDown>();
            }
        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {
            switch (signal)
            {
                case VoidJumpSignal.Deactivate: ChangeState<VoidJumpInactive>(); break;
            }
        }

        public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            // The order must match ReadData: bool, int, int.
            stream.SendNext(WillBeUnstable);
            stream.SendNext(enterTimestamp);
            stream.SendNext(DurationUntilUnstable);
        }

        public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            WillBeUnstable = (bool)stream.ReceiveNext();
            enterTimestamp = (int)stream.ReceiveNext();
            DurationUntilUnstable = (int)stream.ReceiveNext();
        }
    }
}
