/*
 * Causes of death; KilledByHigherPower is 0 and the default, None last at 11.
 */
namespace SYSALIN.Game
{
    public enum DeathCause
    {
        KilledByHigherPower,
        Asphyxiation,
        Collision,
        Electrocution,
        Explosion,
        Freezing,
        Immolation,
        Penetration,
        Radiation,
        Vaporization,
        ExitedBoundary,
        None
    }
}
