/*
 * Ways a scenario action chooses a sector; TriggerSector is 0 and the default, Static last at 9.
 */
using SYSALIN.Game.Scenarios;
using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public enum SectorSelectionMode
    {
        TriggerSector,
        ActiveSector,
        SpecificSector,
        Void,
        CurrentSector,
        Specific,
        Random,
        Prime,
        Executor,
        Static,
    }
}
