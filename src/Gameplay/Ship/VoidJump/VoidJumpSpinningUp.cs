/*
 * Runs the void-jump spin-up phase. On entry it records the network time, subscribes to the
 * destination sector's ModifierApplied event and calls the spin-rate handler once. Each
 * UpdateState call applies spin-up force and, after 3000 ms, moves to stable or unstable travel
 * depending on willBeUnstable. On exit it unsubscribes, zeroes the spin rates and, if the from
 * sector is Either, swaps the two sectors' types according to the next state. Its flags and start
 * time travel over Photon in a fixed order.
 */
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSpinningUp : VoidJumpState
    {
        public const float SECTOR_EXIT_JUMP_INERTIA_PUSH = 1000.0f;
        /// <summary>
        /// UpdateState compares this against the difference of two network timestamps, so the state
        /// lasts at least 3000 ms of shared network time.
        /// </summary>
        public const int SPIN_UP_TIME_MS = 3000; // 3 seconds

        public bool instantlyUnstable = false;
        public bool willBeUnstable = false;
        /// <summary>
        /// -1 marks the state as not entered; OnEnter sets it and OnExit resets it.
        /// </summary>
        public int enterTimestamp = -1;

        public bool InstantlyUnstable => instantlyUnstable;

        public bool WillBeUnstable => willBeUnstable;

        public override void OnEnter(VoidJumpState previousState)
        {
            base.OnEnter(previousState);
            
            // Subscribe to the ApproachSpeed callback
            DestinationSector.SpaceObject.ModifierApplied += UpdateSpinRates;
            Debug.Log( "SPINNING UP" );
            
            // Set the SpinRates to be the ApproachSpeed
            enterTimestamp = GetNetworkTimestamp();
            // Called once with null so the spin rates are set as soon as the state is entered,
            // without waiting for the first ModifierApplied event.
            UpdateSpinRates(null);
            
            // Both flags restart as false on each entry, so spin-up leads to stable travel unless
            // something sets willBeUnstable before the 3000 ms pass.
            instantlyUnstable = false;
            willBeUnstable = false;
        }

        public override void OnExit(VoidJumpState nextState)
        {
            base.OnExit(nextState);
            
            // Mirrors the subscription in OnEnter, so the handler stops running once the state is
            // left.
            DestinationSector.SpaceObject.ModifierApplied -= UpdateSpinRates;
            
            // Zero the spin rates
            System.SpinRates = Vector3.zero;
            
            // reset time stamp
            enterTimestamp = -1;

            // VoidJumpSystem.DestinationSector picks Sectors or VoidSectors by the from sector's
            // type, so this swap changes which list later destination lookups read from.
            if (FromSector.SectorType == SectorTypes.Either)
            {
                if (nextState is VoidJumpApproachingDestination)
                {
                    FromSector.SectorType = SectorTypes.Sector;
                    DestinationSector.SectorType = SectorTypes.Either;
                }
                else
                {
                    FromSector.SectorType = SectorTypes.Either;
                    DestinationSector.SectorType = SectorTypes.Sector;
                }
            }
        }

        public override void UpdateState()
        {
            ApplySpinUpForce();
            
            // Example: entered at 10000, now 13000, so dif is 3000 and the state changes on this
            // call.
            int dif = GetNetworkTimestamp() - enterTimestamp;
            
            if (dif >= SPIN_UP_TIME_MS)
            {
                if (willBeUnstable)
                {
                    ChangeState<VoidJumpTravellingUnstable>();
                }
                else
                {
                    ChangeState<VoidJumpTravellingStable>();
                }
            }
        }

        /// <summary>
        /// Only Deactivate is handled; any other signal is ignored in this state.
        /// </summary>
        public override void ResolveSignal(VoidJumpSignal signal)
        {
            switch (signal)
            {
                case VoidJumpSignal.Deactivate: ChangeState<VoidJumpInactive>(); break;
            }
        }

        public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            // The order here must match ReadData: bool, bool, int.
            stream.SendNext(instantlyUnstable);
            stream.SendNext(willBeUnstable);
            stream.SendNext(enterTimestamp);
        }

        public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            instantlyUnstable = (bool)stream.ReceiveNext();
            willBeUnstable = (bool)stream.ReceiveNext();
            enterTimestamp = (int)stream.ReceiveNext();
        }
    }
}
