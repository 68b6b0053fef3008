/*
 * Steers an NPC the way a pilot would. On each velocity update it reads the active flight
 * instruction and eases a forward speed toward a target by Acceleration. It also builds a
 * TargetRotation that looks at the far target, with an up vector blended toward a preferred roll
 * side. An optional steerer may then change that rotation. TurnTowardsTargetRotation turns the
 * remaining turn into an angular velocity, which the base Tick integrates. On the paths
 * UpdateVelocity takes, Velocity is Forward times Speed, so the NPC changes course only by
 * turning.
 */
using SYSALIN.Space;
using SYSALIN.Utils;
using UnityEngine;
using Gameplay.NPC.AI;
using Gameplay.Utilities;
using Photon.Pun;

namespace Gameplay.NPC.AI
{
    public class MovementControllerHumanlike : MovementController
    {

        [Tooltip("Maximum speed that the NPC can achieve. The higher the value, the faster the NPC can travel.")]
        public ModifiableFloat MaxSpeed;
        [Tooltip("Rate at which NPC can accelerate to reach maximum speed. The higher the value, the faster the NPC will reach its maximum speed.")]
        public ModifiableFloat Acceleration;
        [Tooltip("Maximum angular velocity the NPC can have during rotation. This controls how quickly the NPC can change its orientation. A higher value will lead to quicker rotations.")]
        public ModifiableFloat MaxAngularVelocity;
        [Tooltip("Acceleration of angular velocity during NPC rotation. This affects the smoothness of the NPC's turns. A higher value means sharper turns.")]
        public ModifiableFloat AngularVelocityAcceleration;
        [Tooltip("Minimum speed ratio NPC maintains when moving. The higher the value, the faster the NPC's minimum speed. Reducing this value could make the NPC come to a stop more gradually.")]
        public float MinSpeedRatio = 0.4f;
        [Tooltip("Ratio that determines the effect of maximum speed on rotation. A higher value results in a tighter turning circle when the NPC is at max speed.")]
        public float MaxSpeedRotationRatio = 1f;
        [Tooltip("Minimum rotation ratio NPC maintains when rotating. This sets a floor for how slowly the NPC can rotate. Reducing this will allow the NPC to make finer adjustments to its orientation.")]
        public float MinRotatioRatio = 0.7f;
        public float Speed;
        public float TargetSpeed;
        public float RotationSpeed;

        /// <summary>
        /// Fixed at 180, so a target straight behind gets the full speed reduction.
        /// </summary>
        public float SpeedReductionRange { get { return 180f; } }

        [Tooltip("Optimal direction for NPC rotation relative to local axis. Modifying this value will change the NPC's preferred axis of rotation.")]
        public Vector3 OptimalRotationDirectionLocal = (Vector3.up + Vector3.right * -0.25f);
        [Tooltip("Boost that is applied during optimal rotation. Increasing this value will make the NPC rotate more when it's turning optimally, allowing for quicker course corrections.")]
        public float OptimalRotationBoost = 2f;
        [Tooltip("Minimum angle for maximum weight in optimal rotation. This value is used to determine when the NPC will start using its optimal rotation. Reducing this value will make the NPC start rotating optimally at a wider angle.")]
        public float OptimalRotationMinDegressForMaxWeight = 25f;
        public static readonly Quaternion WorldUpQuat = Quaternion.Euler(-90, 0, 0);
        public Quaternion TargetRotation;

        public Vector3 OptimalUpNextPoint;
        public Vector3 OptimalUpEndTarget;
        public Vector3 OptimalUp;
        [Tooltip("Ratio for near target to global target in optimal up direction. This affects how much the NPC will favour the 'near' target over the 'far' target when choosing its optimal 'up' direction.")]
        public float OptimalUpTargetNearTargetGlobalRatio = 0.4f;
        public float OptimalUpBoost = 1f;
        public Vector3 CurrentTargetUp;
        public Vector3 TargetUp;
        public Vector3 TrueTargetUp;
        public Vector3 Up
        {
            get
            {
                return Rotation * Vector3.up;
            }
        }
        public Vector3 Forward
        {
            get
            {
                return Rotation * Vector3.forward;
            }
        }

        public float OptimalUpWeight;
        [Tooltip("Smoothed weight for optimal up direction. This determines how much the current optimal 'up' direction is influenced by previous values. A higher value will make changes in the optimal 'up' direction more gradual.")]
        public SmoothingQueueFloat SmoothedOptimalUpWeight;
        public Vector3 FlightTargetPointLocal;
        public Vector3 FlightTargetPointLocalNormalized;
        public float RotationDelta;

        public override void RegisterStats(NpcAI npcAI)
        {

        }

        public override void UpdateVelocity()
        {
            // Heads for the instruction's near point facing its far one (or comes to rest, turning
            // to the rotation to hold), then lets the steerer adjust the rotation in place through
            // the ref argument.
            switch (ActiveInstruction)
            {
                case FITowardsTarget towards:
                    RecalculateToTargetVelocity(towards.NearTarget, towards.FarTarget);
                    break;
                case FIStopAndRotateTo rotateTo:
                    SlowDown();
                    TargetRotation = rotateTo.TargetRotation;
                    break;
                case FIStop _:
                    SlowDown();
                    // Holding the current rotation makes the turn zero, unless the steerer changes
                    // TargetRotation.
                    TargetRotation = Rotation;
                    break;
                // With no instruction, or one of another kind, the previous velocities stay in
                // force and the steerer and turn are skipped.
                default:
                    return;
            }
            if (Steerer != null)
            {
                Steerer.Steer(Transform, ref TargetRotation);
            }
            // Runs after the steerer so that its adjustment is part of the turn.
            TurnTowardsTargetRotation();
        }

        private void SlowDown()
        {
            // The step is multiplied by UPDATE_INTERVAL because this runs once per four ticks.
            // With Acceleration 10 and a 0.02 s delta, speed drops by 0.8 per update.
            Speed = Mathf.MoveTowards(Speed, 0f, Acceleration * DeterministicTickRate.DeltaTime * UPDATE_INTERVAL);
            Velocity = Forward * Speed;
        }

        /// <summary>
        /// Sets the angular velocity (degrees per second, local axes) that turns to TargetRotation
        /// by the next velocity update, no faster than MaxAngularVelocity times RotationSpeed.
        /// </summary>
        private void TurnTowardsTargetRotation()
        {
            (Quaternion.Inverse(Rotation) * TargetRotation).ToAngleAxis(out float angle, out Vector3 axis);
            // ToAngleAxis gives 0 to 360 degrees. Mapping anything above 180 to a negative angle
            // takes the shorter way: 270 becomes -90, turned backward about the same axis.
            if (angle > 180f)
            {
                angle -= 360f;
            }
            // A near-zero turn can yield a non-finite axis, so rotation stops instead of spreading
            // NaN into AngularVelocity.
            if (Mathf.Abs(angle) < 0.01f || float.IsNaN(axis.x) || float.IsInfinity(axis.x))
            {
                AngularVelocity = Vector3.zero;
                return;
            }
            // This is the rate that finishes the turn in exactly one update interval, capped. A 40
            // degree turn over 4 ticks of 0.02 s asks for 500 deg/s, limited to MaxAngularVelocity
            // times RotationSpeed.
            float rate = Mathf.Min(Mathf.Abs(angle) / (DeterministicTickRate.DeltaTime * UPDATE_INTERVAL), MaxAngularVelocity * RotationSpeed);
            AngularVelocity = axis.normalized * (rate * Mathf.Sign(angle));
        }

        /// <summary>
        /// Sets Velocity to the negated velocity scaled by Acceleration and RotationSpeed to 1,
        /// then takes the given rotation as TargetRotation unchanged.
        /// </summary>
        public void RecalculateStopAndRotateVelocity(Quaternion targetRotation)
        {
            Velocity = (Vector3.zero - Velocity) * Acceleration;
            RotationSpeed = 1f;

            OptimalUpWeight = -1f;

            OptimalUp = CurrentTargetUp;
            // The weight of -1 is clamped up to MinRotatioRatio. With 0.7, TargetUp moves 70% of
            // the way from Up to OptimalUp.
            TargetUp = Vector3.Slerp(Up, OptimalUp, Mathf.Clamp(OptimalUpWeight, MinRotatioRatio, 1f));

            TargetRotation = targetRotation;
        }
        public void RecalculateStopVelocity()
        {
            Velocity = (Vector3.zero - Velocity) * Acceleration;
            RotationSpeed = 1f;

            OptimalUpWeight = -1f;

            OptimalUp = CurrentTargetUp;
            TargetUp = Vector3.Slerp(Up, OptimalUp, Mathf.Clamp(OptimalUpWeight, MinRotatioRatio, 1f));

            // Keeps the current forward and only re-rolls toward OptimalUp.
            TargetRotation = Quaternion.LookRotation(Rotation * new Vector3(0, 0, 1), OptimalUp);
        }
        public override void RecalculateToTargetVelocity(Vector3 nearTarget, Vector3 farTarget)
        {
            // Speed comes from the near target and heading from the far one, so the two can
            // differ.
            RecalculateVelocityToTarget(nearTarget);
            RecalculateRotation(farTarget);
        }

        /// <summary>
        /// Speeds up toward the near target like a pilot would: full speed when it lies ahead,
        /// down to MinSpeedRatio of it when it lies behind (SpeedReductionRange degrees away).
        /// </summary>
        public void RecalculateVelocityToTarget(Vector3 nearTarget)
        {
            var toTarget = nearTarget - Position;
            // The target's offset in the NPC's local frame is stored; this method does not use it
            // further.
            FlightTargetPointLocal = Quaternion.Inverse(Rotation) * toTarget;
            FlightTargetPointLocalNormalized = FlightTargetPointLocal.normalized;

            // A zero offset counts as dead ahead and gets full speed, instead of measuring an
            // angle against a zero vector.
            var offAngle = toTarget == Vector3.zero ? 0f : Vector3.Angle(Forward, toTarget);
            // At 90 degrees off: 90 / 180 = 0.5, and Lerp(1, 0.4, 0.5) = 0.7, so TargetSpeed is
            // 70% of MaxSpeed.
            var speedRatio = Mathf.Lerp(1f, MinSpeedRatio, Mathf.Clamp01(offAngle / SpeedReductionRange));
            TargetSpeed = MaxSpeed * speedRatio;
            Speed = Mathf.MoveTowards(Speed, TargetSpeed, Acceleration * DeterministicTickRate.DeltaTime * UPDATE_INTERVAL);
            Velocity = Forward * Speed;
        }

        /// <summary>
        /// Turns toward the far target, rolling toward the preferred up side, and more slowly the
        /// closer the speed is to MaxSpeed (by MaxSpeedRotationRatio, not below MinRotatioRatio).
        /// </summary>
        public void RecalculateRotation(Vector3 farTarget)
        {
            var toTarget = farTarget - Position;
            // With no direction to look along, the previous TargetRotation and RotationSpeed are
            // kept.
            if (toTarget == Vector3.zero)
            {
                return;
            }

            var speedFraction = MaxSpeed > 0f ? Mathf.Clamp01(Speed / MaxSpeed) : 0f;
            // With ratio 1, full speed gives 0, raised to MinRotatioRatio 0.7. At 20% speed it
            // gives 0.8.
            RotationSpeed = Mathf.Max(MinRotatioRatio, 1f - speedFraction * MaxSpeedRotationRatio);

            OptimalUpNextPoint = Rotation * OptimalRotationDirectionLocal.normalized;
            // The current up with its component along the target direction removed, so it is
            // perpendicular to where the NPC will look.
            OptimalUpEndTarget = Vector3.ProjectOnPlane(Up, toTarget.normalized);
            // With ratio 0.4, the preferred up lies 40% of the way from the projected up toward
            // the local preferred direction.
            OptimalUp = Vector3.Slerp(OptimalUpEndTarget, OptimalUpNextPoint, OptimalUpTargetNearTargetGlobalRatio).normalized;

            var offAngle = Vector3.Angle(Forward, toTarget);
            // The weight grows with the off-angle and saturates at
            // OptimalRotationMinDegressForMaxWeight. At 10 degrees off with 25, it is 0.4 times
            // OptimalUpBoost. The Max keeps the divisor above zero.
            OptimalUpWeight = Mathf.Clamp01(offAngle / Mathf.Max(OptimalRotationMinDegressForMaxWeight, 0.01f)) * OptimalUpBoost;
            // When a smoothing queue is assigned, its running average replaces the raw weight.
            if (SmoothedOptimalUpWeight != null)
            {
                SmoothedOptimalUpWeight.Avg.Add(OptimalUpWeight);
                OptimalUpWeight = SmoothedOptimalUpWeight.Avg.Current;
            }

            CurrentTargetUp = OptimalUp;
            // The clamp keeps at least MinRotatioRatio of the blend even when the NPC is aligned,
            // and never more than all of it.
            TargetUp = Vector3.Slerp(Up, OptimalUp, Mathf.Clamp(OptimalUpWeight, MinRotatioRatio, 1f));
            TrueTargetUp = TargetUp;
            TargetRotation = Quaternion.LookRotation(toTarget, TargetUp);

            // Remaining turn in degrees, kept for readers of this controller.
            RotationDelta = Quaternion.Angle(Rotation, TargetRotation);
        }

        /// <summary>
        /// Rotates a toward b by the fraction val of the angle between them, about their cross
        /// product. Acos of the dot is that angle only for unit inputs. With a 90 degree gap and
        /// val 0.5, a turns 45 degrees.
        /// </summary>
        public static Vector3 RotationLerp(Vector3 a, Vector3 b, float val)
        {
            var c = Mathf.Acos(Vector3.Dot(a, b));
            var tValue = val * c; //angle to rotate
            var perpendicularDirection = Vector3.Cross(a, b).normalized; // axis to rotate around
            a = Quaternion.AngleAxis(tValue *  Mathf.Rad2Deg, perpendicularDirection) * a;
            return a;
        }

        /// <summary>
        /// Squares the value, clamps it to 0..1 and restores the sign: 0.5 gives 0.25, -0.5 gives
        /// -0.25, and 2 gives 1.
        /// </summary>
        public static float SmoothedDot(float val)
        {
            var polarity = val >= 0 ? 1 : -1;
            return polarity * Mathf.Clamp01(val * val);
        }
    }
}
