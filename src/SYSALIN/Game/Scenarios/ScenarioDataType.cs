using System;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// The kind of scenario being played.
    /// </summary>
    [Serializable]
    public enum ScenarioDataType
    {
        Standard,
        Tutorial,
    }
}
