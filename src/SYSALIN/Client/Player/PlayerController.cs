using System;
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// A player's control of the ship's weapons: the local player's controller tells its HUD when
    /// its projectiles hit, and every client hears when a ship is targeted.
    /// </summary>
    public partial class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// The local player's controller; null while the local player has none.
        /// </summary>
        public static PlayerController localInstance;

        /// <summary>
        /// True while this client drives the ship itself rather than through a controller.
        /// </summary>
        public static bool isClientDriving;

        public static event Action onShipTargeted;

        public event Action<WeaponHitInfo> onProjectileHit;
    }
}
