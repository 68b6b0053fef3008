using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// How the state logics steer the mover: the ship it drives, its speed under the names they
    /// use, and the look-at and move-to commands.
    /// </summary>
    public partial class NpcShipMover
    {
        /// <summary>
        /// The speed the mover started with, to go back to after a change.
        /// </summary>
        [System.NonSerialized]
        public float originalMoveSpeed;

        /// <summary>
        /// The ship this mover drives.
        /// </summary>
        public SpaceCraft Driver => OrbitObject;

        public float moveSpeed
        {
            get => speed;
            set => speed = value;
        }

        public float TargetSpeed
        {
            get => speed;
            set => speed = value;
        }

        public Vector3 forward => transform.forward;

        /// <summary>
        /// True while a command other than the cleared (default) one is set.
        /// </summary>
        public bool HasCommand => !CurrentCommand.Equals(default(NpcCommand));

        public override void Awake()
        {
            base.Awake();
            originalMoveSpeed = speed;
        }

        /// <summary>
        /// Heads for the target of a move-towards or waypoint command (the state logics' moves):
        /// round obstacles through the steerer when the ship has one, else straight; within
        /// waypointReachedDistance of it the ship coasts to a stop. A look-at command lets the ship
        /// coast to a stop while it turns toward its target at TurnSpeed. Other commands steer
        /// through Seek, Slide_SetMoveDirection and Warp.
        /// </summary>
        public void Update()
        {
            var command = CurrentCommand;
            if (command.mode == MovementMode.LookAt)
            {
                _goalDirection = Vector3.zero;
                TurnTowardsTarget();
                return;
            }

            if (command.mode != MovementMode.MoveTowards && command.mode != MovementMode.Waypoint)
            {
                return;
            }

            Vector3 toTarget = command.targetPosition - transform.position;
            if (toTarget.sqrMagnitude <= waypointReachedDistance * waypointReachedDistance)
            {
                _goalDirection = Vector3.zero;
                return;
            }

            _goalDirection = steerer != null ? steerer.GetDesiredDirection(transform.position + transform.InverseTransformDirection(toTarget)).direction : toTarget.normalized;
        }

        public void LookAt(Vector3 position)
        {
            SetCommand(MovementMode.LookAt, position, CurrentCommand.priority);
        }

        public void MoveShip(Vector3 position)
        {
            SetCommand(MovementMode.MoveTowards, position, CurrentCommand.priority);
        }

        /// <summary>
        /// True when a command is set and the ship is within waypointReachedDistance of its target.
        /// </summary>
        public bool WaypointReached()
        {
            return HasCommand && (transform.position - CurrentCommand.targetPosition).sqrMagnitude <= waypointReachedDistance * waypointReachedDistance;
        }

        public Vector3 GetVelocity()
        {
            return RB != null ? RB.velocity : Vector3.zero;
        }
    }
}
