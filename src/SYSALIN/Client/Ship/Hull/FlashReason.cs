/*
 * Kinds of flash reason; Damage, value 0, is the default one.
 */
using SYSALIN.Utils;

namespace SYSALIN.Client.Ship.Hull
{
    public enum FlashReason
    {
        Damage,
        LowOxygen,
        LowPressure,
        EnemiesInOrbit,
        PowerBreaker,
    }
}
