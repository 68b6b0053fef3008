using System;
using Gameplay.Ship.VoidJump;
using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Where ship modules find the crew's ship and the network role of this client, and hear of
    /// the ship's arrival and its void jumps.
    /// </summary>
    public static class SpaceShipManager
    {
        /// <summary>
        /// A shared buffer for non-allocating raycasts.
        /// </summary>
        public static readonly RaycastHit[] RaycastHits = new RaycastHit[32];

        /// <summary>
        /// Raised when a crew ship comes alive.
        /// </summary>
        public static event Action OnPlayerControlledShipAlive;

        public static PlayerControlledShip PlayerControlledShip => SYSALIN.Space.PlayerControlledShip.LocalPlayerShip;

        public static bool IsMasterClient => PhotonNetwork.IsMasterClient;

        /// <summary>
        /// The crew ship's void jump state, or null without a ship.
        /// </summary>
        public static VoidJumpState VoidJumpState => PlayerControlledShip != null ? PlayerControlledShip.CurrentVoidJumpState : null;

        /// <summary>
        /// Raised when any crew ship's void jump state changes: the ship, the new state, the
        /// state before.
        /// </summary>
        public static event Action<PlayerControlledShip, VoidJumpState, VoidJumpState> PlayerControlledShipVoidJumpStateChanged
        {
            add => SYSALIN.Space.PlayerControlledShip.OnVoidJumpStateChanged += value;
            remove => SYSALIN.Space.PlayerControlledShip.OnVoidJumpStateChanged -= value;
        }

        /// <summary>
        /// Called by a crew ship when it wakes.
        /// </summary>
        public static void NotifyPlayerControlledShipAlive()
        {
            OnPlayerControlledShipAlive?.Invoke();
        }
    }
}
