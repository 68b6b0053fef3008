/*
 * Last jump state: entering stamps the server time and, on the master client with a ship present,
 * sends every active player a blackout at the jump system's position and destroys the ship's
 * GameObject. SpinningDown is then dispatched on every client. For the first 3000 ms the master
 * client pushes players in the destination and the ship backward with a random wobble, and nothing
 * in this state moves to another.
 */
using System;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using Player = SYSALIN.Game.Player;

namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpSpinningDown : VoidJumpState
    {
        public const int SPIN_DOWN_TIME_MS = 3000;
        public const float SECTOR_ENTRY_JUMP_PLAYERS_INERTIA_PUSH = 1000.0f;
        public const float SPIN_DOWN_INERTIA_PLATFORM_PUSH = 25000.0f;

        public int enterTimestamp;

        public override void OnEnter(VoidJumpState previousState)
        {
            enterTimestamp = PhotonNetwork.ServerTimestamp;

            if (voidJumpSystem.Master.IsMasterClient && voidJumpSystem.ship != null)
            {
                Player.Player.Local.Connection.ActivePlayers.ForEach
                (
                    player => player.BlackoutNotifier.NotifyBlackout(voidJumpSystem.transform.position)
                );

                UnityEngine.Object.Destroy(voidJumpSystem.ship.gameObject);
            }

            voidJumpSystem.Master.Dispatch(VoidJumpEvent.SpinningDown);
        }

        public override void OnExit(VoidJumpState nextState)
        {

        }

        public override void UpdateState()
        {
            if (voidJumpSystem.Master.IsMasterClient && PhotonNetwork.ServerTimestamp - enterTimestamp < SPIN_DOWN_TIME_MS)
            {
                // Direction is a random point in the unit sphere plus the system's forward,
                // negated, so the push ranges from 0 to twice the constant; with no random part a
                // player gets 1000 straight backward.
                voidJumpSystem.PlayersInDestination.ForEach
                (
                    player => player.PlayerController.Move
                        ((UnityEngine.Random.insideUnitSphere + voidJumpSystem.transform.forward)
                            * -SECTOR_ENTRY_JUMP_PLAYERS_INERTIA_PUSH
                        )
                );

                // The platform is pushed the same way with 25000, unscaled by overload.
                voidJumpSystem.ship.Rigidbody.AddForce
                (
                    (UnityEngine.Random.insideUnitSphere + voidJumpSystem.transform.forward)
                  * -SPIN_DOWN_INERTIA_PLATFORM_PUSH
                );
            }
        }

        public override void ResolveSignal(VoidJumpSignal signal)
        {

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
