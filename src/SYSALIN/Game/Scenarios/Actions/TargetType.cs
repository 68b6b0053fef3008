using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public enum TargetType
    {
        /// <summary>
        /// Object aims at an object, and Position aims at a point.
        /// </summary>
        Object,
        Position,
        /// <summary>
        /// The scenario object of the owner's sector.
        /// </summary>
        ScenarioObject
    }
}
