using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Sits on a trigger collider (a door leaf) and keeps the player whose collider is inside it,
    /// so a door can tell who opened it.
    /// </summary>
    public class PlayerColliderChecker : MonoBehaviour
    {
        /// <summary>
        /// The player inside the collider; null when nobody is.
        /// </summary>
        public Game.Player.Player Player { get; set; }

        public void OnTriggerEnter(Collider other)
        {
            Game.Player.Player player = other.GetComponentInParent<Game.Player.Player>();
            if (player != null)
            {
                Player = player;
            }
        }

        public void OnTriggerExit(Collider other)
        {
            Game.Player.Player player = other.GetComponentInParent<Game.Player.Player>();
            if (player != null && player == Player)
            {
                Player = null;
            }
        }
    }
}
