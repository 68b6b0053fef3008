using System;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    [Serializable]
    public enum ArrivalPositioning
    {
        /// <summary>
        /// Default is 0.
        /// </summary>
        Default,
        Advanced,
        Jump,
        RandomlyInSector,
    }
}
