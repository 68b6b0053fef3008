using Gameplay.Damage;
using SYSALIN.Space;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's ship and damage as the sector twists reach them, without an instance.
    /// </summary>
    public partial class LocalPlayer
    {
        private static PlayerControlledShip s_ship;

        /// <summary>
        /// The ship the local player's effects apply to: the one set, else the local player ship.
        /// </summary>
        public static new PlayerControlledShip Ship
        {
            get => s_ship != null ? s_ship : PlayerControlledShip.LocalPlayerShip;
            set => s_ship = value;
        }

        /// <summary>
        /// Hits the local player for the amount of that damage type, where the player stands; does
        /// nothing without a local player.
        /// </summary>
        public static void ApplyDamage(float amount, DamageType damageType)
        {
            var player = Instance;
            if (player == null)
            {
                return;
            }
            player.ApplyHitDamage(amount, null, damageType, player.transform.position, player.transform.rotation);
        }
    }
}
