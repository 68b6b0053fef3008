using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Objects
{
    public partial class CarryableObject
    {
        /// <summary>
        /// The spacecraft whose scanners are looking at this object while it serves as a tracker.
        /// </summary>
        public readonly List<SpaceCraft> spaceCraftsLooking = new List<SpaceCraft>();
    }
}
