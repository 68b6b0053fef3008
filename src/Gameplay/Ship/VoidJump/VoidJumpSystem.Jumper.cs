using System;
using Gameplay.NPC.AI;
using SYSALIN.Space;

namespace Gameplay.Ship.VoidJump
{
    public partial class VoidJumpSystem
    {
        /// <summary>
        /// Raised with the jump when its void-jump animation has completed.
        /// </summary>
        public event Action<VoidJumpInstanceData> OnVJumpAnimComplete;

        /// <summary>
        /// The orbit object that jumps with this system.
        /// </summary>
        public OrbitObject Jumper => GetComponentInParent<OrbitObject>();

        /// <summary>
        /// The jump's animation has completed; the listeners are told.
        /// </summary>
        public void VJumpAnimComplete(VoidJumpInstanceData jumpData)
        {
            OnVJumpAnimComplete?.Invoke(jumpData);
        }
    }
}
