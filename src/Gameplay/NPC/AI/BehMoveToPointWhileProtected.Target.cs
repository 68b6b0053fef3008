using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    public partial class BehMoveToPointWhileProtected
    {
        /// <summary>
        /// The object the behaviour moves to: the move's target.
        /// </summary>
        public OrbitObject Target => moveAction != null ? moveAction.target : null;
    }
}
