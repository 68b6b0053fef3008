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
        /// <summary>
        /// Anywhere within the positioning config's distance range of its parent.
        /// </summary>
        RandomWithinRange,
    }
}
