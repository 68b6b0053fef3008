using SYSALIN.Utils.SimpleFsm;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// An NPC going for its target: the aggressive logic runs it.
    /// </summary>
    public class NpcMoveToTargetState : State
    {
        public readonly NpcShipMover mover;
        public readonly AggressiveStateLogic aggressiveLogic;

        public NpcMoveToTargetState(NpcShipMover mover, AggressiveStateLogic aggressiveLogic)
            : base("Move To Target", () => aggressiveLogic?.LogicEnter(), () => aggressiveLogic?.LogicUpdate(), () => aggressiveLogic?.LogicExit())
        {
            this.mover = mover;
            this.aggressiveLogic = aggressiveLogic;
        }
    }
}
