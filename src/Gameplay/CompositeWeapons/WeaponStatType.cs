/*
 * The weapon stats a WeaponStat entry can name and modify.
 */
namespace Gameplay.CompositeWeapons
{
    public enum WeaponStatType
    {
        Damage,
        FireRate,
        ProjectileSpeed,
        ProjectileDistance,
        Spread
    }
}
