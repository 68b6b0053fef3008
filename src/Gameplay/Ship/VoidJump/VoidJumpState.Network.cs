using System;

namespace Gameplay.Ship.VoidJump
{
    public abstract partial class VoidJumpState
    {
        /// <summary>
        /// Where the ship stands as the network shares it, as the threat panel reads it: normal
        /// space, waiting for the jump's conditions, in the void, fighting survivor waves, in a
        /// sector, or traversing the stars.
        /// </summary>
        public enum NetworkState
        {
            Normal,
            WaitForJumpConditions,
            InVoid,
            SurvivorWaves,
            Sector,
            TraverseStars
        }

        /// <summary>
        /// Marks of the jump the ship has passed; PostJump once it has arrived from a jump.
        /// </summary>
        [Flags]
        public enum JumpState
        {
            None = 0,
            PostJump = 1
        }
    }
}
