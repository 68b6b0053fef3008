namespace Gameplay.Damage
{
    public partial class DamageType
    {
        private static DamageType defaultNoSelf;

        /// <summary>
        /// The default damage of a player's projectile, which does not hurt the player who fired it;
        /// made on first use, with no multipliers set.
        /// </summary>
        public static DamageType DefaultNoSelf => defaultNoSelf != null ? defaultNoSelf : (defaultNoSelf = CreateNamed("DefaultNoSelf"));
    }
}
