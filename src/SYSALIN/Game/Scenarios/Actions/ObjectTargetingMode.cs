/*
 * Targeting choices for scenario actions; TriggeringObject, value 0, is the default.
 */
using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public enum ObjectTargetingMode
    {
        TriggeringObject,
        ByObjectType,
        ByFactionId,
        All,
        Executor,
        SpecificFaction,
        SpecificTarget
    }
}
