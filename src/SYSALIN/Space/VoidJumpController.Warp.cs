using Gameplay.Ship.VoidJump;

namespace SYSALIN.Space
{
    public partial class VoidJumpController
    {
        /// <summary>
        /// Whether the craft warps out as the jump departs, so no warp-in is shown on arrival.
        /// </summary>
        public bool WarpOnDeparture;

        /// <summary>
        /// The point the craft warps in at, at the destination; null while none is set.
        /// </summary>
        public SpawnPoint WarpPoint;

        /// <summary>
        /// A jump is allowed once a destination is set for it to take the craft to.
        /// </summary>
        public bool AllowedToJump => Destination != null;
    }
}
