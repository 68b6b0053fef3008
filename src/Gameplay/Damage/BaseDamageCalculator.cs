namespace Gameplay.Damage
{
    /// <summary>
    /// The damage figures that hits fall back on when their source sets none.
    /// </summary>
    public static class BaseDamageCalculator
    {
        /// <summary>
        /// The hit points of a damageable with default health, and so the damage of a hit meant
        /// to take such a one down at once (a point-defense strike on a projectile).
        /// </summary>
        public const float DefaultDamageHealth = 100f;
    }
}
