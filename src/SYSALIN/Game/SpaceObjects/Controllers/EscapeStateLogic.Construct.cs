using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class EscapeStateLogic
    {
        public EscapeStateLogic()
        {
        }

        /// <summary>
        /// Escapes through the given jumper: it hears the pending impulse command's outcome.
        /// </summary>
        public EscapeStateLogic(NpcImpulseJumper npcImpulseJumper)
        {
            _npcImpulseJumper = npcImpulseJumper;
        }
    }
}
