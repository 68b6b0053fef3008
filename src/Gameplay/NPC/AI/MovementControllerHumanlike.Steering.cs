using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class MovementControllerHumanlike
    {
        /// <summary>
        /// Speeds up toward the near target like a pilot would: full speed when it lies ahead,
        /// down to MinSpeedRatio of it when it lies behind (SpeedReductionRange degrees away).
        /// </summary>
        public void RecalculateVelocityToTarget(Vector3 nearTarget)
        {
            var toTarget = nearTarget - Position;
            FlightTargetPointLocal = Quaternion.Inverse(Rotation) * toTarget;
            FlightTargetPointLocalNormalized = FlightTargetPointLocal.normalized;

            var offAngle = toTarget == Vector3.zero ? 0f : Vector3.Angle(Forward, toTarget);
            var speedRatio = Mathf.Lerp(1f, MinSpeedRatio, Mathf.Clamp01(offAngle / SpeedReductionRange));
            TargetSpeed = MaxSpeed * speedRatio;
            Speed = Mathf.MoveTowards(Speed, TargetSpeed, Acceleration * Time.deltaTime);
            Velocity = Forward * Speed;
        }

        /// <summary>
        /// Turns toward the far target, rolling toward the preferred up side, and more slowly the
        /// closer the speed is to MaxSpeed (by MaxSpeedRotationRatio, not below MinRotatioRatio).
        /// </summary>
        public void RecalculateRotation(Vector3 farTarget)
        {
            var toTarget = farTarget - Position;
            if (toTarget == Vector3.zero)
            {
                return;
            }

            var speedFraction = MaxSpeed > 0f ? Mathf.Clamp01(Speed / MaxSpeed) : 0f;
            RotationSpeed = Mathf.Max(MinRotatioRatio, 1f - speedFraction * MaxSpeedRotationRatio);

            OptimalUpNextPoint = Rotation * OptimalRotationDirectionLocal.normalized;
            OptimalUpEndTarget = Vector3.ProjectOnPlane(Up, toTarget.normalized);
            OptimalUp = Vector3.Slerp(OptimalUpEndTarget, OptimalUpNextPoint, OptimalUpTargetNearTargetGlobalRatio).normalized;

            var offAngle = Vector3.Angle(Forward, toTarget);
            OptimalUpWeight = Mathf.Clamp01(offAngle / Mathf.Max(OptimalRotationMinDegressForMaxWeight, 0.01f)) * OptimalUpBoost;
            if (SmoothedOptimalUpWeight != null)
            {
                SmoothedOptimalUpWeight.Avg.Add(OptimalUpWeight);
                OptimalUpWeight = SmoothedOptimalUpWeight.Avg.Current;
            }

            CurrentTargetUp = OptimalUp;
            TargetUp = Vector3.Slerp(Up, OptimalUp, Mathf.Clamp(OptimalUpWeight, MinRotatioRatio, 1f));
            TrueTargetUp = TargetUp;
            TargetRotation = Quaternion.LookRotation(toTarget, TargetUp);

            RotationDelta = Quaternion.Angle(Rotation, TargetRotation);
        }
    }
}
