/*
 * Turns a player crossing one of two trigger sides into a UnityEvent: entering side A raises
 * PlayerEnterSideA and side B raises PlayerEnterSideB; exiting raises nothing.
 */
using System.Collections.Generic;
using SYSALIN;
using SYSALIN.Game.Player;
using UnityEngine;
using UnityEngine.Events;

namespace VFX
{
    public class PlayerAreaTransitionFX : MonoBehaviour
    {

        public enum PlayerAreaSide
        {
            A=1,
            B=2
        }

        public UnityEvent PlayerEnterSideA;
        public UnityEvent PlayerEnterSideB;
        
        public Dictionary<Player, int> collidingPlayers;
        
        public HashSet<Player> playersWithCompletedCollisions;
        
        /// <summary>
        /// Callback for the player entering the area
        /// </summary>
        public void PlayerEnterArea(Player p, PlayerAreaSide side)
        {
            // The side values are 1 and 2; any other cast value matches neither branch, and no
            // event is raised.
            if (side == PlayerAreaSide.A)
                PlayerEnterSideA.Invoke();
            else if (side == PlayerAreaSide.B)
                PlayerEnterSideB.Invoke();
        }
        
        /// <summary>
        /// Callback for the player leaving the area
        /// </summary>
        public void PlayerExitArea(Player p, PlayerAreaSide side)
        {
            
        }
    }
}
