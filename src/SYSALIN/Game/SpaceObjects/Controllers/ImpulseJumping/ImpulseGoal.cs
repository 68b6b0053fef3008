/*
 * Goals for impulse movement; None is 0, the default, and ToJumpPoint is 7.
 */
using System;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    [Serializable]
    public enum ImpulseGoal
    {
        None,
        GoToSector,
        ChaseObject,
        JumpToSector,
        JumpToOrbitObject,
        NearOrbitObject,
        NearJumpPointToTargetOrbitObject,
        ToJumpPoint
    }
}
