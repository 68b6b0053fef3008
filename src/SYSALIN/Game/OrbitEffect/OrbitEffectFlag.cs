/*
 * Orbit effect flags; NotSet is 0, but None is its own bit, value 2, so it is not the same as no
 * flags.
 */
using System;

namespace SYSALIN.Game.OrbitEffect
{
    [Flags]
    public enum OrbitEffectFlag
    {
        NotSet = 0,
        None = 1 << 1,
        NearStar = 1 << 2,
        ScreenInterference = 1 << 3,
        AsteroidShower = 1 << 4,
        RadiationPulse = 1 << 5,
        LimitedVerticalMovement = 1 << 6,
    }
}
