using System;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Bits line up with ObjectiveState in order. Ended is 24 and All is 31.
    /// </summary>
    [Serializable]
    [Flags]
    public enum ObjectiveStateFilter
    {
        None = 0,
        Inactive = 1 << 0,
        Available = 1 << 1,
        Started = 1 << 2,
        Completed = 1 << 3,
        Failed = 1 << 4,
        Ended = Completed | Failed,
        All = Inactive | Available | Started | Completed | Failed,
    }
}
