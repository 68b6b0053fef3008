/*
 * Orientation choices for scenario actions; Absolute, value 0, is the default one.
 */
using System;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public enum OrientationMode
    {
        Absolute,
        PointAtTrigger,
        PointAtObject,
        PointAtPlayerShip,
        Random,
        MovingForward,
        LookAtPlayer,
        ObjectRef
    }
}
