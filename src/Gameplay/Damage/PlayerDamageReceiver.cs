using System;
using SYSALIN.Game.Player;

namespace Gameplay.Damage
{
    /// <summary>
    /// Takes damage on the local player's health.
    /// </summary>
    public class PlayerDamageReceiver
    {
        /// <summary>
        /// The last hit taken.
        /// </summary>
        public DamageDataPlus LastDamage;

        /// <summary>
        /// Builds the hit with the caller's settings and takes it off the local player's health.
        /// </summary>
        public void TakeDamage(Action<DamageDataPlus> configure)
        {
            var damage = new DamageDataPlus();
            configure?.Invoke(damage);
            LastDamage = damage;
            var player = LocalPlayer.Instance;
            if (player != null)
            {
                player.PlayerHealth.ModifyHealth(damage);
            }
        }
    }
}
