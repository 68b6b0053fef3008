using System;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A spawned player character: it finds its player through GetPlayer when set up.
    /// </summary>
    public class Character : MonoBehaviour
    {
        /// <summary>
        /// How the character finds the player it belongs to.
        /// </summary>
        public Func<Player> GetPlayer;

        public Player Player;

        public bool IsSetUp;

        public void Setup()
        {
            Player = GetPlayer?.Invoke();
            IsSetUp = true;
        }
    }
}
