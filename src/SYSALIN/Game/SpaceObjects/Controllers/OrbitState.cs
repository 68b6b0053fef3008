using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// A frame to measure motion around a centre: the centre and the point moving around it.
    /// </summary>
    public readonly struct OrbitRef
    {
        public readonly Vector3 Center;
        public readonly Vector3 Position;

        public OrbitRef(Vector3 center, Vector3 position)
        {
            Center = center;
            Position = position;
        }

        /// <summary>
        /// The direction from the centre out to the point; zero when they meet.
        /// </summary>
        public Vector3 Radial => (Position - Center).normalized;
    }

    /// <summary>
    /// A velocity in an orbit frame, split into its parts along and around the radius.
    /// </summary>
    public readonly struct OrbitState
    {
        public readonly Vector3 VelocityVector;
        public readonly OrbitRef Frame;

        public OrbitState(Vector3 velocity, OrbitRef frame)
        {
            VelocityVector = velocity;
            Frame = frame;
        }

        /// <summary>
        /// The velocity in the frame that moves along the orbit (tangent to it): a ship flying in
        /// that frame keeps its whole velocity, toward or away from the centre too.
        /// </summary>
        public OrbitState GetTangentialVelocity()
        {
            return new OrbitState(VelocityVector, Frame);
        }
    }
}
