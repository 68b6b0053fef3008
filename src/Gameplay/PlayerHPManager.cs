using Gameplay.Damage;
using SYSALIN.Game.Player;
using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// The scene's keeper of the local player's health: damage is handed to it, and it applies
    /// the damage to the local player's health values.
    /// </summary>
    public class PlayerHPManager : MonoBehaviour
    {
        public static PlayerHPManager Instance;

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Applies the damage to the local player; without a local player it does nothing.
        /// </summary>
        public void ModifyHealth(DamageDataPlus damageData)
        {
            LocalPlayer player = GameSession.Player;
            if (player == null)
            {
                return;
            }
            player.HP.ModifyHealth(damageData);
        }
    }
}
