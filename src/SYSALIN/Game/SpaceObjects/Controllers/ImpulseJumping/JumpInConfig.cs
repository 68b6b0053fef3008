using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    /// <summary>
    /// Where a jump-in arrives and where it starts from: behind, in front of, or above the
    /// arrival point, at a distance, taking a duration.
    /// </summary>
    public partial class JumpInConfig
    {
        public enum StartPosition
        {
            BEHIND,
            FRONT,
            ABOVE,
        }

        public Vector3 TargetPosition;
        public Quaternion TargetRotation;
        public StartPosition Start;
        public float Distance = 200f;
        public float Duration = 2f;

        public JumpInConfig(Vector3 targetPosition, Quaternion targetRotation, StartPosition start)
        {
            TargetPosition = targetPosition;
            TargetRotation = targetRotation;
            Start = start;
        }

        /// <summary>
        /// The point the jump starts from.
        /// </summary>
        public Vector3 GetStartPosition()
        {
            Vector3 direction;
            switch (Start)
            {
                case StartPosition.FRONT:
                    direction = TargetRotation * Vector3.forward;
                    break;
                case StartPosition.ABOVE:
                    direction = TargetRotation * Vector3.up;
                    break;
                default:
                    direction = TargetRotation * Vector3.back;
                    break;
            }
            return TargetPosition + direction * Distance;
        }
    }
}
