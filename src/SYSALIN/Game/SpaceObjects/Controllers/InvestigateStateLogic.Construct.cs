using SYSALIN.Space;
using SYSALIN.Utils.SimpleFsm;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class InvestigateStateLogic
    {
        /// <summary>
        /// Builds the two sub-states, moving towards the target and patrolling around its last
        /// known position; each hands over to the other from its own update.
        /// </summary>
        public InvestigateStateLogic(NpcShipMover shipMover, TargetSelector targetSelector)
        {
            _shipMover = shipMover;
            _targetSelector = targetSelector;
            _ship = shipMover != null ? shipMover.Driver as SpaceCraft : null;
            _investigateFsm = new SimpleFsm("Investigate FSM");
            _moveTowardsState = _investigateFsm.Register(new State("Move Towards", MoveTowards_Enter, MoveTowards_Update));
            _patrolPositionState = _investigateFsm.Register(new State("Patrol Position", PatrolPosition_Enter, PatrolPosition_Update));
        }
    }
}
