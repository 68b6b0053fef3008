using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The steering an impulse jumper gives the mover: seek a point, slide, turn to a rotation,
    /// stop spinning, and the warp it last made.
    /// </summary>
    public partial class NpcShipMover
    {
        /// <summary>
        /// The last warp: when (network time), from which sector to which, and where it put the
        /// ship in the new sector.
        /// </summary>
        [System.NonSerialized] public int lastWarpTime;
        [System.NonSerialized] public int lastWarpFromSectorId;
        [System.NonSerialized] public int lastWarpToSectorId;
        [System.NonSerialized] public Vector3 lastWarpPosition;

        /// <summary>
        /// Heads for the position at the given speed; with stopOnArrival the ship stops once within
        /// waypointReachedDistance of it.
        /// </summary>
        public void Seek(Vector3 position, float seekSpeed, bool stopOnArrival)
        {
            TargetSpeed = seekSpeed;
            SetCommand(MovementMode.GoTo, position, CurrentCommand.priority);
            Vector3 toTarget = position - transform.position;
            bool arrived = toTarget.sqrMagnitude <= waypointReachedDistance * waypointReachedDistance;
            _goalDirection = stopOnArrival && arrived ? Vector3.zero : toTarget.normalized;
        }

        /// <summary>
        /// Sets the direction the ship slides in; zero lets it coast to a stop.
        /// </summary>
        public void Slide_SetMoveDirection(Vector3 direction)
        {
            _goalDirection = direction;
        }

        /// <summary>
        /// Turns the ship to face the rotation's forward.
        /// </summary>
        public void Rotate_QuatTarget(Quaternion rotation)
        {
            LookAt(transform.position + rotation * Vector3.forward);
        }

        public void StopSpinning()
        {
            _goalAngularVelocity = Vector3.zero;
            if (RB != null)
                RB.angularVelocity = Vector3.zero;
        }

        /// <summary>
        /// Records the warp and halts the ship; the jumper moves it into the new sector when the
        /// jump ends.
        /// </summary>
        public void Warp(int time, int fromSectorId, Vector3 position, int toSectorId)
        {
            lastWarpTime = time;
            lastWarpFromSectorId = fromSectorId;
            lastWarpToSectorId = toSectorId;
            lastWarpPosition = position;
            _goalDirection = Vector3.zero;
            if (RB != null)
                RB.velocity = Vector3.zero;
        }
    }
}
