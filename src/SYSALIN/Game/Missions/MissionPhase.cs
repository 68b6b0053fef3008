using System;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Inactive is 0 and is the default.
    /// </summary>
    [Serializable]
    public enum MissionPhase
    {
        Inactive,
        Active,
        Completed,
        Failed
    }
}
