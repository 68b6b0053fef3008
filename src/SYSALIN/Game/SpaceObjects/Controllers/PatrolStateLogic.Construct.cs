/*
 * Builds the patrol behaviour and stores the ship mover it steers with.
 */
namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class PatrolStateLogic
    {
        public PatrolStateLogic(NpcShipMover shipMover)
        {
            this.shipMover = shipMover;
        }
    }
}
