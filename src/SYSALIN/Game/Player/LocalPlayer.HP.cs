using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        /// <summary>
        /// The player's health values, which damage is applied to.
        /// </summary>
        public HealthValues HP => PlayerHealth;

        /// <summary>
        /// The player's movement controller, which pushes are applied through.
        /// </summary>
        public PlayerMovementController PlayerMove => PlayerMovementController;

        public partial class HealthValues
        {
            /// <summary>
            /// Takes the damage's amount off the current health, never below zero nor above the
            /// maximum (a negative amount heals).
            /// </summary>
            public void ModifyHealth(DamageDataPlus damageData)
            {
                if (damageData == null)
                {
                    return;
                }
                int amount = Mathf.RoundToInt(damageData.Amount);
                Health = Mathf.Clamp(Health - amount, 0, MaxHealth);
            }
        }
    }
}
