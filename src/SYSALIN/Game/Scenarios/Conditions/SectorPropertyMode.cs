/*
 * Which sectors a condition checks; AnySector is 0, the default.
 */
using System;

namespace SYSALIN.Game.Scenarios.Conditions
{
    [Serializable]
    public enum SectorPropertyMode
    {
        AnySector,
        ActiveSector,
        SpecificSector,
        None,
        Static
    }
}
