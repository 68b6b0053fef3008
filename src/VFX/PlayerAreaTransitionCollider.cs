using SYSALIN;
using UnityEngine;

namespace VFX
{
    public class PlayerAreaTransitionCollider : MonoBehaviour
    {
        /// <summary>
        /// Only colliders on layer 31 count as players.
        /// </summary>
        public const int PlayerLayer = 31;
        
        /// <summary>
        /// Two possible sides
        /// </summary>
        public PlayerAreaTransitionFX.PlayerAreaSide Side;
        
        /// <summary>
        /// Both sides of one area report to this shared handler.
        /// </summary>
        [SerializeField] 
        public PlayerAreaTransitionFX transitionFX;

        /// <summary>
        /// Collider Script Triggered when the other player enters the compatible collider
        /// </summary>
        /// <param name="other">Other object that needs to be a player</param>
        public void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.layer != PlayerLayer) return;
        
            // Called even when the layer matches but no Player component is found, in which case
            // null is passed on.
            var player = other.GetComponent<SYSALIN.Game.Player.Player>();
            transitionFX.PlayerEnterArea(player, Side);
        }
        
        /// <summary>
        /// Collider Script Triggered when the other player exits the compatible collider
        /// </summary>
        /// <param name="other">Other object that needs to be a player</param>
        public void OnTriggerExit(Collider other)
        {
            if(other.gameObject.layer != PlayerLayer) return; 
        
            var player = other.GetComponent<SYSALIN.Game.Player.Player>();
            transitionFX.PlayerExitArea(player, Side);
        }
    }
}
