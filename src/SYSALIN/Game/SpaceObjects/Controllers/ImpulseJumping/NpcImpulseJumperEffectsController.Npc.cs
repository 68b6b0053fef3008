using Gameplay.NPC.AI;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    public partial class NpcImpulseJumperEffectsController
    {
        /// <summary>
        /// The AI of the craft whose jumps these effects show, found on wake.
        /// </summary>
        public NpcAI _npc;
    }
}
