using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Sits on a player's network view and leads to the player it shows.
    /// </summary>
    public class PlayerViewController : MonoBehaviour
    {
        public Player _player;

        public Player Player => _player != null ? _player : (_player = GetComponentInParent<Player>());
    }
}
