namespace Gameplay.Damage
{
    public partial class DamageType
    {
        private static DamageType environmental;

        /// <summary>
        /// Damage the surroundings deal (heat, cold, vacuum); made on first use, with no
        /// multipliers set.
        /// </summary>
        public static DamageType Environmental => environmental != null ? environmental : (environmental = CreateNamed("Environmental"));
    }
}
