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

        public bool IsVisible = true;
        public bool GameplayInputEnabled = true;

        public void Setup()
        {
            Player = GetPlayer?.Invoke();
            IsSetUp = true;
        }

        /// <summary>
        /// Shows or hides every renderer of the character.
        /// </summary>
        public void SetIsVisible(bool visible)
        {
            IsVisible = visible;
            foreach (var renderer in GetComponentsInChildren<Renderer>(true))
            {
                renderer.enabled = visible;
            }
        }

        /// <summary>
        /// Lets the player's input drive the character, or not.
        /// </summary>
        public void EnableGameplayInput(bool enable)
        {
            GameplayInputEnabled = enable;
            var input = GetComponentInChildren<Opsive.Shared.Input.PlayerInput>(true);
            if (input != null)
            {
                input.enabled = enable;
            }
        }

        /// <summary>
        /// Switches every collider of the character on or off.
        /// </summary>
        public void EnableColliders(bool enable)
        {
            foreach (var collider in GetComponentsInChildren<Collider>(true))
            {
                collider.enabled = enable;
            }
        }
    }
}
