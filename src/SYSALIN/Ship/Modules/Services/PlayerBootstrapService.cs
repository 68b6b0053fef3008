using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The local player as bootstrapped on this client.
    /// </summary>
    public class PlayerBootstrapService
    {
        /// <summary>
        /// The local player's object, or null before the player exists.
        /// </summary>
        public GameObject ownedPlayerGO => SYSALIN.Game.Player.LocalPlayer.Instance != null ? SYSALIN.Game.Player.LocalPlayer.Instance.gameObject : null;
    }
}
