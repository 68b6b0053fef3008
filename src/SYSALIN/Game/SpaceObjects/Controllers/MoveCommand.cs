using SYSALIN.Game.Scenarios.Actions;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// A scenario's order to move a craft to a configured place in a sector, in a movement mode and
    /// at a priority; a ship mover takes it with AddCommand.
    /// </summary>
    public class MoveCommand
    {
        public readonly GameSessionSector Sector;
        public readonly PositioningConfig Positioning;
        public readonly MovementMode Mode;
        public readonly int Priority;

        /// <summary>
        /// Whether the craft attacks what it targets while it moves.
        /// </summary>
        public bool AggressiveTargetting { get; private set; }

        public MoveCommand(GameSessionSector sector, PositioningConfig positioning, MovementMode mode, int priority)
        {
            Sector = sector;
            Positioning = positioning;
            Mode = mode;
            Priority = priority;
        }

        public void SetAggressiveTargetting()
        {
            AggressiveTargetting = true;
        }

        /// <summary>
        /// Where the craft goes, resolved in the command's sector.
        /// </summary>
        public Vector3 GetTargetPosition()
        {
            return Positioning.GetPosition(Sector);
        }

        /// <summary>
        /// A mover takes the order unless it already follows one of a higher priority.
        /// </summary>
        public bool CanStartCommand(NpcShipMover mover)
        {
            return mover != null && Priority >= mover.CurrentCommand.priority;
        }
    }
}
