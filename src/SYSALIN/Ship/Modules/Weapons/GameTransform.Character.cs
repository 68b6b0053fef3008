using SYSALIN.Game.Player;
using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    public partial class GameTransform
    {
        /// <summary>
        /// The local player's character object; null while no local player is in the game.
        /// </summary>
        public GameObject ultimateCharacterObject => LocalPlayer.Instance != null ? LocalPlayer.Instance.gameObject : null;
    }
}
