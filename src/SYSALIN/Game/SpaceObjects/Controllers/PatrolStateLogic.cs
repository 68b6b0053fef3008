using SYSALIN.Space;
using SYSALIN.Utils.SimpleFsm;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public partial class PatrolStateLogic : AbstractStateLogic {
        public const float WAYPOINT_COMPLETION_DISTANCE = 50f;

        public PatrolCommand patrolCommand;
        public readonly NpcShipMover shipMover;

        public SpaceCraft SpaceCraft => shipMover.Driver as SpaceCraft;

        public override void LogicEnter() {
            // Falls back to patrolling around the ship's own craft when neither an orbit object nor
            // a patrol point has been set.
            if (patrolCommand.orbitObject == null && patrolCommand.patrolPoint == Vector3.zero)
                patrolCommand = PatrolCommand.AroundOrbitObject(SpaceCraft);
        }

        public override void LogicUpdate() {
            // A new waypoint is issued only when the orbital direction differs from the patrol
            // point by 8 degrees or more, so commands are not re-sent every frame.
            if (Vector3.Angle(SpaceObjectOrbit.CalculateOrbitalDirection(SpaceCraft.SpaceObject.WorldPosition), patrolCommand.patrolPoint) >= 8f)
                shipMover.SetCommand(MovementMode.Waypoint, patrolCommand.patrolPoint);
        }
    }
}
