namespace Gameplay.Damage
{
    public partial class DamageType
    {
        private static DamageType impact;

        /// <summary>
        /// Damage dealt by a hit itself (a missile striking); made on first use, with no
        /// multipliers set.
        /// </summary>
        public static DamageType Impact => impact != null ? impact : (impact = CreateNamed("Impact"));
    }
}
