/*
 * Objective states; Inactive is 0, the default, and NoObjective is 5.
 */
using System;

namespace SYSALIN.Game.Scenarios
{
    [Serializable]
    public enum ObjectiveState
    {
        Inactive,
        Available,
        Started,
        Completed,
        Failed,
        NoObjective
    }
}
