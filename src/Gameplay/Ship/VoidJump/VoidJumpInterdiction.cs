/*
 * Throws the ship out of the jump. Entering dispatches Interdiction, stamps the server time,
 * places a jump-to-black effect under the platform's visual root when a spawn point is set, moves
 * each active player on this ship 4 units out from the jump system and starts the local departure
 * cinematic. While it lasts, the master client shoves players in the destination and the ship
 * backward and spins the ship at random, then after 5000 ms moves to spinningDown. State data
 * carries the destination sector id before the base data and the stamp after it.
 */
using System;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Player = SYSALIN.Game.Player;

namespace Gameplay.Ship.VoidJump
{
    public class VoidJumpInterdiction : VoidJumpState
    {
        /// <summary>
        /// Players and the random torque are scaled by 1 plus overload over 10; the platform push
        /// is applied unscaled.
        /// </summary>
        public const int INTERDICTION_DURATION_MS = 5000;
        public const float INTERDICTION_INERTIA_PLAYERS_PUSH = 1000.0f;
        public const float INTERDICTION_INERTIA_PLATFORM_PUSH = 300000.0f;
        public const float INTERDICTION_INERTIA_PLATFORM_ROTATION = 30000.0f;

        public int enterTimestamp;

        public override void OnEnter(VoidJumpState previousState)
        {
            voidJumpSystem.Master.Dispatch(VoidJumpEvent.Interdiction);

            enterTimestamp = PhotonNetwork.ServerTimestamp;

            if (voidJumpSystem.spawnPoint != null)
            {
                Transform platformTransform = voidJumpSystem.MovingPlatform.VisualRoot.transform;
                GameObject jumpToBlack = voidJumpSystem.spawnPoint.JumpToBlack;

                // Created at the platform's local position, then zeroed and parented without
                // keeping world position, so it sits at the visual root's origin and rotation.
                GameObject jumpToBlackInstance = UnityEngine.Object.Instantiate
                (
                    jumpToBlack,
                    platformTransform.localPosition,
                    Quaternion.identity
                );

                Transform jumpToBlackTransform = jumpToBlackInstance.transform;
                jumpToBlackTransform.localPosition = Vector3.zero;
                jumpToBlackTransform.localRotation = Quaternion.identity;

                jumpToBlackTransform.SetParent(platformTransform, false);
            }

            Player.Player localPlayer = Player.Player.Local;

            if (localPlayer != null)
            {
                foreach (Player.Player player in localPlayer.Connection.ActivePlayers)
                {
                    // Players whose CurrentShipId differs from this ship's persistent id are
                    // skipped.
                    if (!player.CurrentShipId.Equals(voidJumpSystem.ship.GetPersistantID()))
                    {
                        continue;
                    }

                    // Example: a player at (3,0,4) from the jump system is placed at (2.4,0,3.2),
                    // 4 units out along the same direction.
                    player.PlayerController.SetPosition
                    (
                        voidJumpSystem.transform.position + (player.transform.position - voidJumpSystem.transform.position).normalized * 4,
                        true
                    );
                }

                localPlayer.CameraDirector.PlayCinematic
                (
                    "VoidJumpDeparture"
                );
            }
        }

        public override void OnExit(VoidJumpState nextState)
        {

        }

        public override void UpdateState()
        {
            // On clients other than the master, this update does nothing.
            if (voidJumpSystem.Master.IsMasterClient)
            {
                // The ship is switched to networked before forces are applied; ShipEngine.Awake
                // had set it to false.
                if (voidJumpSystem.ship.isNetworkedObject == false)
                {
                    voidJumpSystem.ship.isNetworkedObject = true;
                }

                // Example: overload 5 gives 0.5, so each player gets a push of 1500 and each
                // torque axis ranges up to 45000 either way.
                float powerMultiplier = voidJumpSystem.PowerCoordinationSystem.OverloadVal / 10.0f;

                foreach (Player.Player ping in voidJumpSystem.PlayersInDestination)
                {
                    ping.PlayerController.Move(voidJumpSystem.transform.forward * -INTERDICTION_INERTIA_PLAYERS_PUSH * (1.0f + powerMultiplier));
                }

                voidJumpSystem.ship.Rigidbody.AddForce(voidJumpSystem.transform.forward * -INTERDICTION_INERTIA_PLATFORM_PUSH);

                voidJumpSystem.ship.Rigidbody.AddTorque
                (new Vector3
                (
                    UnityEngine.Random.Range(-1.0f, 1.0f),
                    UnityEngine.Random.Range(-1.0f, 1.0f),
                    UnityEngine.Random.Range(-1.0f, 1.0f)
                ) * INTERDICTION_INERTIA_PLATFORM_ROTATION * (1.0f + powerMultiplier));

                // Elapsed time must exceed 5000 ms; exactly 5000 waits one more update.
                int elapsedMs = PhotonNetwork.ServerTimestamp - enterTimestamp;

                if (elapsedMs > INTERDICTION_DURATION_MS)
                {
                    voidJumpSystem.SetState(voidJumpSystem.spinningDown);
                }
            }
        }

        public override void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            // The destination is resolved to a sector directly or through a FlightExitPosition's
            // Sector; if neither applies, null fills the id slot, ReadData's int test fails and
            // LockedOnSector keeps its value. The write order, sector id then base data then
            // stamp, must match ReadData, and both sides raise voidJumpSequenced with the same
            // message.
            SYSALIN.Space.FlightDestination destination = voidJumpSystem.TargetedDestination;

            SYSALIN.Space.FlightDestinationSector destinationSector = destination as SYSALIN.Space.FlightDestinationSector;

            if (destinationSector is null)
            {
                if (destination is SYSALIN.Space.FlightExitPosition flightExit)
                {
                    destinationSector = flightExit.Sector;
                }
            }

            if (destinationSector != null)
            {
                int sectorId = destinationSector.Sector.InvariableId.GlobalInvId;
                stream.SendNext(sectorId);
            }
            else
            {
                stream.SendNext(null);
            }

            base.WriteData(stream, info);

            stream.SendNext(enterTimestamp);

            voidJumpSystem.voidJumpSequenced.Raise("Ladder has been set", voidJumpSystem);
        }

        public override void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            // SingleOrDefault throws if two sectors share the id; no match leaves LockedOnSector
            // unchanged.
            if (stream.ReceiveNext() is int id
             && VoidSpaceSector.GetAll().SingleOrDefault
            (
                voidSpaceSector => voidSpaceSector.InvariableId.GlobalInvId == id
            ) is { } sector)
            {
                voidJumpSystem.LockedOnSector = sector;
            }

            base.ReadData(stream, info);

            // Without an int stamp, the message's send time is used.
            enterTimestamp = stream.ReceiveNext() is int value ? value : info.SentServerTimestamp;

            voidJumpSystem.voidJumpSequenced.Raise("Ladder has been set", voidJumpSystem);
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

        /// <summary>
        /// Gives the direction to the destination sector's FallbackTransform, or zero when the
        /// destination is not placed. With an unplaced origin, the root pose is the warp volume of
        /// the first JumpOut spawn point, else the jump system's position with the ship visual
        /// root's rotation; the root position cancels, leaving the fallback offset from its sector
        /// rotated by root rotation times fallback rotation. With both placed, the difference of
        /// fallback positions is rotated by the origin's rotation times the inverse of the
        /// destination's.
        /// </summary>
        public Vector3 GetSectorDirection(GameSessionSector destinationSector, GameSessionSector fromSector)
        {
            //if the destination sector has no sector then return just an empty vector (target sector never opened)
            if (destinationSector.PlacedSector == null) return Vector3.zero;

            if (fromSector.PlacedSector == null)
            {
                SpawnPoint nextSpawnPoint = UnityEngine.Object.FindObjectsOfType<SpawnPoint>().
                                                              FirstOrDefault(point => point.SpawnCategories.Contains("JumpOut"));

                Vector3 targetRootPosition;
                Quaternion targetRootRotation;

                //if there's a "jump out point" then use it.
                if (nextSpawnPoint != null)
                {
                    targetRootPosition = nextSpawnPoint.WarpVolume.transform.localPosition;
                    targetRootRotation = nextSpawnPoint.WarpVolume.transform.localRotation;
                }
                //otherwise use the ship
                else
                {
                    targetRootPosition = voidJumpSystem.transform.position;
                    targetRootRotation = voidJumpSystem.ship.VisualRoot.transform.localRotation;
                }

                Transform targetTransform = destinationSector.PlacedSector.FallbackTransform;
                Vector3 targetPosition = targetRootPosition + (targetTransform.position - destinationSector.PlacedSector.transform.position);
                Quaternion targetRotation = targetRootRotation * targetTransform.rotation;

                return targetRotation * (targetPosition - targetRootPosition);
            }
            else
            {
                Vector3 toDestination =
                    destinationSector.PlacedSector.FallbackTransform.position -
                    fromSector.PlacedSector.FallbackTransform.position;

                toDestination = fromSector.PlacedSector.FallbackTransform.rotation *
                                Quaternion.Inverse(destinationSector.PlacedSector.FallbackTransform.rotation)
                              * toDestination;

                return toDestination;
            }
        }
    }
}
