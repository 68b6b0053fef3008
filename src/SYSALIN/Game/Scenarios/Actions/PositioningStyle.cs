using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// What an arrival position is measured from.
    /// </summary>
    [Serializable]
    public enum PositioningStyle
    {
        RelativeToParent,
    }
}
