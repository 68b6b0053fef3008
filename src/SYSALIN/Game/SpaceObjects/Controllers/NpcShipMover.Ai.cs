using Gameplay.NPC.AI;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The AI that steers this mover's ship, found on the same GameObject.
    /// </summary>
    public partial class NpcShipMover
    {
        public NpcAI NpcAI => GetComponent<NpcAI>();
    }
}
