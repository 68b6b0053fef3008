namespace Gameplay.Damage
{
    public partial class DamageType
    {
        private static DamageType highExplosive, spacial, kinetic;

        /// <summary>
        /// Blast rounds, space-borne damage and plain kinetic rounds, as the point defense names
        /// them; made on first use, with no multipliers set.
        /// </summary>
        public static DamageType HighExplosive => highExplosive != null ? highExplosive : (highExplosive = CreateNamed("HighExplosive"));
        public static DamageType Spacial => spacial != null ? spacial : (spacial = CreateNamed("Spacial"));
        public static DamageType Kinetic => kinetic != null ? kinetic : (kinetic = CreateNamed("Kinetic"));

        /// <summary>
        /// Damage of both kinds at once: a type named after both whose multiplier against each
        /// defense type is the two types' multipliers laid over each other. A missing side gives
        /// the other.
        /// </summary>
        public static DamageType operator |(DamageType a, DamageType b)
        {
            if (a is null)
            {
                return b;
            }
            if (b is null)
            {
                return a;
            }

            var combined = CreateNamed(a.name + "|" + b.name);
            combined.AddModifier(a);
            combined.AddModifier(b);
            return combined;
        }
    }
}
