/*
 * Impulse jump stages by value, from Inactive 0 through Simulated 7.
 */
using System;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    [Serializable]
    public enum StateType
    {
        Inactive,
        MovingToJumpPoint,
        Rotating,
        RotationAligned,
        Charging,
        Charged,
        InImpulse,
        Simulated
    }
}
