using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Inactive is 0 and is the default. A phase can carry Timeout on top of how it ended.
    /// </summary>
    [Serializable]
    [Flags]
    public enum MissionPhase
    {
        Inactive = 0,
        None = Inactive,
        Active = 1 << 0,
        Completed = 1 << 1,
        Failed = 1 << 2,
        Timeout = 1 << 3,
        Ended = 1 << 4,
        End = Ended,
    }
}
