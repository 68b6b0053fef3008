using SYSALIN.Utils.SimpleFsm;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// An NPC flying its waypoints: the waypoint logic runs it; a logic without its own mover has
    /// the given mover sent to its current waypoint.
    /// </summary>
    public class NpcPatrolState : State
    {
        public readonly NpcShipMover mover;
        public readonly WaypointStateLogic waypointLogic;
        public readonly int priority;

        public NpcPatrolState(NpcShipMover mover, WaypointStateLogic waypointLogic, int priority)
            : base("Patrol", () => waypointLogic?.LogicEnter(), () => Patrol(mover, waypointLogic, priority), () => waypointLogic?.LogicExit())
        {
            this.mover = mover;
            this.waypointLogic = waypointLogic;
            this.priority = priority;
        }

        public static void Patrol(NpcShipMover mover, WaypointStateLogic waypointLogic, int priority)
        {
            if (waypointLogic == null)
                return;
            if (waypointLogic.shipMover != null)
            {
                waypointLogic.LogicUpdate();
                return;
            }
            var points = waypointLogic._idleWaypoints;
            if (mover != null && points != null && points.Length > 0)
                mover.SetCommand(MovementMode.Waypoint, points[waypointLogic._currentWaypointIndex], priority);
        }
    }
}
