using UnityEngine;

namespace Gameplay.Ship
{
    /// <summary>
    /// The helm's and the cruise control's side of the engine: the pilot's translation and
    /// rotation input, the booster counters, locking the ship onto a velocity, turning towards a
    /// point and slowing to a stop.
    /// </summary>
    public partial class ShipEngine
    {
        /// <summary>
        /// How often a booster was switched on and off, for the helm's cruise bookkeeping.
        /// </summary>
        [System.NonSerialized]
        public int timesThrusterBoosterActivated;
        [System.NonSerialized]
        public int timesThrusterBoosterDeactivated;

        /// <summary>
        /// Degrees per second the ship turns when it turns on its own towards a point.
        /// </summary>
        public float AutoTurnSpeed = 45f;

        /// <summary>
        /// Under this angle (degrees) the ship counts as facing the point it turns to.
        /// </summary>
        public float AutoTurnTolerance = 1f;

        /// <summary>
        /// The share of the velocity taken off per second by SlowStop.
        /// </summary>
        public float SlowStopRate = 0.5f;

        private Vector2 _rotationInput;

        /// <summary>
        /// The pilot's thrust per axis; it is the engine's user thrust input.
        /// </summary>
        public Vector3 TranslationInput
        {
            get => ThrustInputs.TryGetValue("UserInput", out Vector3 thrust) ? thrust : Vector3.zero;
            set => SetThrustInput(value);
        }

        /// <summary>
        /// The pilot's turn: x yaws, y pitches. It is the engine's user torque input.
        /// </summary>
        public Vector2 RotationInput
        {
            get => _rotationInput;
            set
            {
                _rotationInput = value;
                userInputsTorque = value != Vector2.zero;
                TorqueInputs["UserInput"] = new Vector3(value.y, value.x, 0f);
            }
        }

        private Rigidbody ShipBody => ShipMovementController != null ? ShipMovementController.Rigidbody : null;

        /// <summary>
        /// Holds the ship on the given velocities: the summed inputs stop being applied and each
        /// call moves the ship's velocities towards the targets by at most speed per second.
        /// </summary>
        public void LockShip(Vector3 velocity, Vector3 angularVelocity, float speed)
        {
            CruiseControlActive = true;

            Rigidbody body = ShipBody;
            if (body == null)
            {
                return;
            }

            float step = speed * Time.deltaTime;
            body.velocity = Vector3.MoveTowards(body.velocity, velocity, step);
            body.angularVelocity = Vector3.MoveTowards(body.angularVelocity, angularVelocity, step);
        }

        /// <summary>
        /// Turns the ship to fly along the direction and brings its velocity to the target one,
        /// each call by at most thrustSpeed (velocity) and turnSpeed (degrees) per second.
        /// </summary>
        public void TurnToMatchSpeed(Vector3 velocity, Vector3 direction, float thrustSpeed, float turnSpeed)
        {
            CruiseControlActive = true;

            Rigidbody body = ShipBody;
            if (body == null)
            {
                return;
            }

            float dt = Time.deltaTime;
            if (direction.sqrMagnitude > 0f)
            {
                Quaternion facing = Quaternion.LookRotation(direction.normalized, body.rotation * Vector3.up);
                body.MoveRotation(Quaternion.RotateTowards(body.rotation, facing, turnSpeed * dt));
            }

            body.angularVelocity = Vector3.MoveTowards(body.angularVelocity, Vector3.zero, turnSpeed * dt);
            body.velocity = Vector3.MoveTowards(body.velocity, velocity, thrustSpeed * dt);
        }

        /// <summary>
        /// Hands the ship back to the summed inputs.
        /// </summary>
        public void StopLockingShip()
        {
            CruiseControlActive = false;
        }

        /// <summary>
        /// Turns the ship one frame's step towards the point; true once it faces it.
        /// </summary>
        public bool RotateTowardsPerFrame(Vector3 pos)
        {
            Rigidbody body = ShipBody;
            if (body == null)
            {
                return false;
            }

            Vector3 toPoint = pos - body.position;
            if (toPoint.sqrMagnitude <= 0f)
            {
                return true;
            }

            Quaternion facing = Quaternion.LookRotation(toPoint.normalized, body.rotation * Vector3.up);
            Quaternion turned = Quaternion.RotateTowards(body.rotation, facing, AutoTurnSpeed * Time.deltaTime);
            body.MoveRotation(turned);
            body.angularVelocity = Vector3.zero;

            return Quaternion.Angle(turned, facing) <= AutoTurnTolerance;
        }

        /// <summary>
        /// Lets go of the pilot's input and takes a share of the velocities off each call, so
        /// the ship comes gently to rest.
        /// </summary>
        public void SlowStop()
        {
            TranslationInput = Vector3.zero;
            RotationInput = Vector2.zero;

            Rigidbody body = ShipBody;
            if (body == null)
            {
                return;
            }

            float keep = Mathf.Clamp01(1f - SlowStopRate * Time.deltaTime);
            body.velocity *= keep;
            body.angularVelocity *= keep;
        }
    }
}
