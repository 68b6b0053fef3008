/*
 * Jetpack warning flags, one bit each from bit 0 to bit 16, so several warnings combine into one
 * int and None is zero. For example, Oxygen with Radiation is 4 plus 8, which is 12.
 */
using System;

namespace UI.MainHUD
{
    [Flags]
    public enum JetpackWarnings
    {
        None = 0,
        PersonLock = 1 << 0,
        Deserter = 1 << 1,
        Oxygen = 1 << 2,
        Radiation = 1 << 3,
        Dash = 1 << 4,
        Malfunction = 1 << 5,
        GravityZone = 1 << 6,
        TargetLocked = 1 << 7,
        CantFly = 1 << 8,
        LocalPlayerWarnedAsDeserter = 1 << 9,
        LowPlayerOxygen = 1 << 10,
        SpaceLocation = 1 << 11,
        ExceedingLimits = 1 << 12,
        Overspeed = 1 << 13,
        PlayerEad = 1 << 14,
        Power = 1 << 15,
        SpaceEad = 1 << 16
    }
}
