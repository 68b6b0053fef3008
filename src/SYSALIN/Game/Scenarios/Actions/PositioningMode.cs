using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public enum PositioningMode
    {
        /// <summary>
        /// Absolute uses the given position as it stands.
        /// </summary>
        Absolute,
        Trigger,
        PlayerShip,
        PlayerShipHeading,
        SectorPoint,
        Object,
        TargetObject,
        /// <summary>
        /// A point a fixed distance ahead of the player ship, along its heading.
        /// </summary>
        PointInFrontOfPlayerShipConstantDistance
    }
}
