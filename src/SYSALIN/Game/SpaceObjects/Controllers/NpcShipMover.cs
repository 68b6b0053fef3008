/*
 * Moves an NPC ship on each physics step from a goal direction and a goal velocity. With no goal
 * direction it brakes to a stop. Otherwise it faces the goal, banks into turns and sets the body's
 * velocity from the tangential part of an orbit state built from the goal velocity. Commands are
 * stored as NpcCommand values, and clearing one raises CommandCleared. FixedUpdate does not call
 * ApplyXZVelocity, ApplyYVelocity or ApplyVelocity directly.
 */
using static SYSALIN.Math.Easings;
using System;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Space;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using ToolClasses;

namespace SYSALIN.Game.SpaceObjects.Controllers {
    public partial class NpcShipMover : NpcController<SpaceCraft> {
        /// <summary>
        /// Starts with an empty delegate so ClearCommand can raise it without a null check.
        /// </summary>
        public event Action CommandCleared = delegate { };
        public const float VELOCITY_THRESHOLD = 0.01f;
        public const Functions THRUST_MULTIPLIER_EASING = Functions.CubicEaseIn;
        [SerializeField]
        public float minPatrolSpeedMultiplier = 0.3f;
        [SerializeField]
        public float maxPatrolSpeedMultiplier = 0.5f;
        [SerializeField]
        public float speed;
        [SerializeField]
        public float ySpeed;
        [SerializeField]
        public float yTurnSpeedDegrees;
        [SerializeField]
        public float maxRoll, acceleration, angularAcceleration;
        public float _rollDamp;
        public float _currentRoll;
        public Quaternion _previousWorldRotation;

        public Vector3 _goalDirection;
        public Vector3 _goalVelocity;
        public Vector3 _goalAngularVelocity;

        public NpcSteerer steerer;
        public NpcCommand CurrentCommand { get; set; }

        public float Speed {
            get {
                // Commands with Patrol priority scale speed by a multiplier RandomSettings gives
                // between the min and max patrol settings, by default 0.3 to 0.5 of speed.
                if (CurrentCommand.priority == CommandPriority.Patrol)
                    return Singleton<RandomSettings>.Instance.GetFloatInAdvance(minPatrolSpeedMultiplier, maxPatrolSpeedMultiplier) * speed;
                return speed;
            }
        }

        public float TurnSpeed => ySpeed;

        public override void Start() {
            base.Start();
            steerer = GetComponent<NpcSteerer>();
            Collections.EnableAvoidanceLayerFor(GetComponent<Collider>());
        }

        public void FixedUpdate() {
            if (_goalDirection == Vector3.zero) {
                // Brakes at 10 units per second on each step; inside FixedUpdate, Time.deltaTime
                // is the fixed step.
                RB.velocity = Vector3.MoveTowards(RB.velocity, Vector3.zero, Time.deltaTime * 10f);
                return;
            }

            UpdateAcceleration();

            var orbitalRefSystem = new OrbitRef(Vector3.zero, OrbitObject.WorldPosition);
            
            // UpdateRoll must run after this so it sees the new heading, which it compares with
            // the rotation stored on its previous call.
            transform.rotation = Quaternion.LookRotation(_goalDirection);
            UpdateRoll();
            AlignWithWorldUp();
            ApplyAngularVelocity();
            OrbitState orbitState = new(_goalVelocity, orbitalRefSystem);

            RB.velocity = orbitState.GetTangentialVelocity().VelocityVector;
        }

        public void SetCommand(MovementMode mode, Vector3 targetPosition = default, int priority = 0) {
            // A Cleared mode stores the default command and drops the given target and priority.
            CurrentCommand = mode == MovementMode.Cleared ? default : new NpcCommand(mode, targetPosition, priority);
        }

        public void ClearCommand() {
            CurrentCommand = default;
            CommandCleared();
        }

        public void SetPreviousRotation() { _previousWorldRotation = transform.localRotation; }

        public void UpdateRoll() {
            // Calculate the rotation delta from the previous rotation.
            var deltaRotation =
                Quaternion.Inverse(_previousWorldRotation) *
                transform.localRotation;

            // let's transform it into euler angles. 
            // and normalize it between -180.0f and 180.0f degrees
            Vector3 localEuler = Singleton<NumberUtil>.Instance.Wrap(180.0f, deltaRotation.eulerAngles);
            localEuler.x = 0;
            localEuler.z = 0;

            // Only the yaw change drives banking. Turning one way pushes _rollDamp up by 2.5 per
            // second, turning the other way pushes it down, and no turn eases it back toward 0.
            if (localEuler.y > 0f) {
                _rollDamp += Time.deltaTime * 2.5f;
            } else if (localEuler.y < 0f) {
                _rollDamp -= Time.deltaTime * 2.5f;
            } else if (localEuler.y == 0f) {
                _rollDamp = Mathf.Lerp(_rollDamp, 0, Time.deltaTime);
            }

            _rollDamp = Mathf.Clamp(_rollDamp, -1.0f, 1.0f);
            // Roll eases toward _rollDamp times maxRoll. With maxRoll 30 and _rollDamp 0.4, it
            // approaches 12 degrees.
            _currentRoll = Mathf.Lerp(_currentRoll, _rollDamp * maxRoll, Time.deltaTime * 2.5f);
            _previousWorldRotation = transform.localRotation;
        }

        public void AlignWithWorldUp() {
            Quaternion currentRotation = transform.localRotation;
            var bankAngle = currentRotation.eulerAngles;
            // Overwrites only the z euler angle, keeping the heading and pitch set by
            // LookRotation.
            bankAngle.z  = _currentRoll;
            currentRotation.eulerAngles = bankAngle;
            transform.localRotation = currentRotation;
        }

        public void ApplyAngularVelocity() {
            // Turns the goal velocity to a horizontal perpendicular. GetYAngleToTarget returns 0
            // to 360, so a goal direction of (0,0,-1) gives an atan2 of -90, read back as 270, and
            // passes the test.
            if (GetYAngleToTarget() > 179.98f && CurrentCommand.priority != CommandPriority.Investigate) {
                _goalVelocity = Vector3.Cross(Vector3.up, _goalVelocity);
            }
        }

        public void ApplyXZVelocity() {
            _goalDirection.y = 0;

            // Turns from the current forward toward the flattened goal by a fraction of speed
            // times the step, which Slerp clamps to 1.
            _goalDirection = Vector3.Slerp(
                transform.forward,
                _goalDirection,
                speed * Time.fixedDeltaTime
            );

            _goalVelocity = _goalDirection * speed;
        }

        public void ApplyYVelocity() {
            Vector3 localUp = transform.up.normalized;
            Vector3 directionProjection = Vector3.Project(_goalDirection, localUp);

            var yVelocity = directionProjection.magnitude * ySpeed;

            // The horizontal part is rescaled to speed, and the vertical part is the goal
            // direction's share along local up times ySpeed.
            _goalVelocity = _goalVelocity.normalized * speed + localUp.normalized * yVelocity;
        }

        public float GetYAngleToTarget() {
            Vector3 worldUp = Vector3.up;
            Vector3 projectedForward = _goalDirection - Vector3.Dot(_goalDirection, worldUp) * worldUp;
            float yaw = Mathf.Atan2(projectedForward.z, projectedForward.x) * Mathf.Rad2Deg;

            return Quaternion.AngleAxis(yaw, worldUp).eulerAngles.y;
        }

        public void ApplyVelocity() {
            // Pitches the goal velocity about the ship's right axis by yTurnSpeedDegrees per
            // second.
            _goalVelocity = Quaternion.AngleAxis(yTurnSpeedDegrees * Time.deltaTime, transform.right) * _goalVelocity;
        }
    }
}
