using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// How far the arrival of the jump has been worked out, and the jumper making it.
    /// </summary>
    public partial class VoidJumpInstanceData
    {
        public VoidJumpStatus Status = VoidJumpStatus.NONE;

        /// <summary>
        /// The impulse jumper making this jump, with its signature and thresholds.
        /// </summary>
        public NpcImpulseJumper Jump => ImpulseJumper;
    }
}
