using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The mover's body and acceleration, and the news that it has reached its waypoint.
    /// </summary>
    public partial class NpcShipMover
    {
        /// <summary>
        /// How near the target point a waypoint counts as reached.
        /// </summary>
        [SerializeField]
        public float waypointReachedDistance = 5f;

        /// <summary>
        /// Raised with this mover once it comes within waypointReachedDistance of a waypoint
        /// command's target; once for each command.
        /// </summary>
        public readonly HubEvent<NpcShipMover> WaypointReachedEvent = new HubEvent<NpcShipMover>();

        private bool _waypointReached;
        private NpcCommand _waypointCommand;

        public Rigidbody RB => Rigidbody;

        /// <summary>
        /// Works out this step's goal velocity: flat toward the goal, then the climb, then the turn.
        /// </summary>
        public void UpdateAcceleration()
        {
            ApplyXZVelocity();
            ApplyYVelocity();
            ApplyVelocity();
        }

        public void LateUpdate()
        {
            var command = CurrentCommand;
            if (!Equals(command, _waypointCommand))
            {
                _waypointCommand = command;
                _waypointReached = false;
            }

            if (_waypointReached || command.mode != MovementMode.Waypoint)
            {
                return;
            }

            if ((transform.position - command.targetPosition).sqrMagnitude <= waypointReachedDistance * waypointReachedDistance)
            {
                _waypointReached = true;
                WaypointReachedEvent.Publish(this);
            }
        }
    }
}
