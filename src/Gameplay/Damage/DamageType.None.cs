namespace Gameplay.Damage
{
    /// <summary>
    /// The untyped damage type, for damage that belongs to no kind (such as damage over time).
    /// </summary>
    public partial class DamageType
    {
        private static DamageType none;

        /// <summary>
        /// Untyped damage; made on first use, with no multipliers set.
        /// </summary>
        public static DamageType None => none != null ? none : (none = CreateNamed("None"));
    }
}
