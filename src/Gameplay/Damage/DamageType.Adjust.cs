namespace Gameplay.Damage
{
    /// <summary>
    /// The reality-hole damage type, and damage adjusted to the defense of the player it hits.
    /// </summary>
    public partial class DamageType
    {
        /// <summary>
        /// The damage a reality hole deals; god mode does not shield from it. Null until the game
        /// sets it.
        /// </summary>
        public static DamageType RealityHole;

        /// <summary>
        /// The damage after this type's multiplier for the defense of the player's health; unchanged
        /// for a player without health.
        /// </summary>
        public float AdjustDamage(SYSALIN.Game.Player.Player target, float damage)
        {
            if (target == null || target.characterHealth == null)
            {
                return damage;
            }
            return damage * GetDamageMultiplier(target.characterHealth.DefenseType);
        }
    }
}
