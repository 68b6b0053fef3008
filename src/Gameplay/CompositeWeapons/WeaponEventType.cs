/*
 * Kinds of weapon event; the WeaponEvent data constructor always sets Impact.
 */
namespace Gameplay.CompositeWeapons
{
    public enum WeaponEventType
    {
        StartFire,
        StopFire,
        FiringProjectile,
        StartSecondary,
        StopSecondary,
        Steer,
        Aim,
        Impact
    }
}
