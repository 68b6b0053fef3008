using SYSALIN.Game.SpaceObjects.Controllers;

namespace Gameplay.NPC.AI
{
    public partial class NpcControllerOwner
    {
        /// <summary>
        /// The mover that flies this NPC's ship; null when it has none.
        /// </summary>
        public NpcShipMover movementController => GetComponent<NpcShipMover>();
    }
}
