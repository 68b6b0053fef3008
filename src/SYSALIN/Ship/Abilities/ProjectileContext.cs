using SYSALIN.Ship.Modules;
using SYSALIN.Space;
namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// Context that can be passed through to an ability.
    /// This context can be sent through to OnProjectileImpact.
    /// </summary>
    public class ProjectileContext : AbilityContext
    {
        /// <summary>
        /// Backing field of Projectile. Create sets only this field, and the value may be null.
        /// </summary>
        public LegacyWeaponProjectile projectile;

        /// <summary>
        /// The projectile being fired.
        /// </summary>
        public LegacyWeaponProjectile Projectile
        {
            get => projectile;
            set => projectile = value;
        }

        /// <summary>
        /// Creates a network projectile ability context.
        /// </summary>
        public static ProjectileContext Create(LegacyWeaponProjectile projectile) =>
            new ProjectileContext {Projectile = projectile};
    }
}
