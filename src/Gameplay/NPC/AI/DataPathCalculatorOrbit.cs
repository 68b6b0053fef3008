using System.Runtime.CompilerServices;
using UnityEngine;


namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Steers along an orbit of OrbitRadius about the world origin in the plane set by
    /// OrbitWSPlaneNormal.
    /// </summary>
    public partial class DataPathCalculatorOrbit : DataPathCalculator
    {
        public float OrbitRadius;
        public Vector3 OrbitWSPlaneNormal;
        public Vector3 ToPoint;
        public float OrbitForwardDegrees;
        public float TangentFollowRange;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataPathCalculatorOrbit()
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataPathCalculatorOrbit CloneWithNewFrom(Vector3 from)
        {
            // Copies every setting but the start point.
            return new DataPathCalculatorOrbit(OrbitRadius, OrbitWSPlaneNormal, from, ToPoint, OrbitForwardDegrees, TangentFollowRange);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataPathCalculatorOrbit(float radius, Vector3 planeNormal, Vector3 from, Vector3 to, float forwardDegrees, float tangentFollowRange)
        {
            OrbitRadius = radius;
            OrbitWSPlaneNormal = planeNormal;
            FromPoint = from;
            ToPoint = to;
            OrbitForwardDegrees = forwardDegrees;
            TangentFollowRange = tangentFollowRange;
        }


        // From pivot to the Pilot in the direction
        public Vector3 ToVector => (FromPoint - Vector3.zero);

        // From pivot to the Pilot in the direction, normalized
        public Vector3 ToVectorNormalized => ToVector.normalized;

        /// <summary>
        /// Perpendicular to both the plane normal and the radial vector, so it serves as the turn
        /// axis.
        /// </summary>
        public Vector3 TargetCrossProduct => Vector3.Cross(OrbitWSPlaneNormal, ToVector);
        
        public Vector3 PlaneToNormal => ToVector.normalized * OrbitRadius;

        public Vector3 ClosestOrbitPoint => Vector3.zero + PlaneToNormal;
        
        public Vector3 ClosestOrbitPointLocal => ClosestOrbitPoint - FromPoint;
        
        
        
        // how far off from the plane is the agent to the orbit
        // includes sign, meaning how far above or below the orbit is
        public float PlanePositionOffsetRange => Vector3.Dot(OrbitWSPlaneNormal, ClosestOrbitPoint);
        
        
        // the position is without offset, which means the radius is not applied
        public Vector3 OrbitPlanePosition => OrbitWSPlaneNormal * PlanePositionOffsetRange;

        /// <summary>
        /// The closest orbit point turned OrbitForwardDegrees about the normal, e.g. 30 degrees
        /// ahead along the orbit.
        /// </summary>
        public Vector3 ForwardOrbitPoint => Quaternion.AngleAxis(OrbitForwardDegrees, OrbitWSPlaneNormal) * PlaneToNormal;

        /// <summary>
        /// In radians; e.g. radius 100 and range 100 give acos(0.5), about 1.047.
        /// </summary>
        public float AngToTangentPoint => Mathf.Acos(OrbitRadius / (OrbitRadius + TangentFollowRange));
        
        // the real distance, not the orbit one
        public float PlaneDistanceToTangentPoint => Mathf.Cos(AngToTangentPoint) * (OrbitRadius + TangentFollowRange);
        
        // position, not rotated by the OrbitForwardRotation
        public Vector3 PlaneVectorToTangentPoint => OrbitWSPlaneNormal * PlaneDistanceToTangentPoint;

        public Vector3 TangentPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // AngleAxis takes degrees while AngToTangentPoint is in radians.
                return Quaternion.AngleAxis(AngToTangentPoint * Mathf.Rad2Deg, TargetCrossProduct) * PlaneVectorToTangentPoint;
            }
        }

        public Vector3 VectorToTangentPoint => (FromPoint - TangentPoint);

        public float DistanceToTangentPoint => Vector3.Distance(FromPoint, TangentPoint);

        public Vector3 VectorToForwardOrbitPoint => (FromPoint - ForwardOrbitPoint);

        public float DistanceToForwardOrbitPoint => Vector3.Distance(FromPoint, ForwardOrbitPoint);

        public float TargetPointDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var tangentToForwardOrbitPointWithSign = Vector3.SignedAngle(VectorToTangentPoint, VectorToForwardOrbitPoint, Vector3.up);
                var tangentToNormalWithSign = Vector3.SignedAngle(VectorToTangentPoint, ToVector, Vector3.up);
                var normalToForwardWithSign = Vector3.SignedAngle(ToVector, VectorToForwardOrbitPoint, Vector3.up);

                // Angles are signed about world up, so these checks read the orbit as seen from
                // above.
                if(tangentToForwardOrbitPointWithSign < 0.0f)
                {
                    // agents are closer to the orbit than the tangent
                    // do nothing
                    return 0.0f;
                }

                if(tangentToNormalWithSign < tangentToForwardOrbitPointWithSign)
                {
                    // agents are far from the orbit than the tangent point
                    // move closer to the orbit
                    return 1.0f;
                }

                if(tangentToForwardOrbitPointWithSign > 0.0f)
                {
                    // agents are far from the orbit than the target position
                    // move closer to the orbit but in tandem with he sign of where they are in relation with the forward point
                    var ratio = tangentToNormalWithSign / tangentToForwardOrbitPointWithSign;

                    return ratio * Mathf.Sign(normalToForwardWithSign);
                }

                return 0.0f;
            }
        }

        public float PointTargetRatio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var withSign = Vector3.SignedAngle(VectorToTangentPoint, VectorToForwardOrbitPoint, Vector3.up);

                // A negative angle gives ratio 0, so the flight target falls back to the origin.
                if(withSign < 0.0f)
                    return 0.0f;

                var dist = Vector3.SignedAngle(VectorToTangentPoint, ToVector, Vector3.up);

                return dist / withSign;
            }
        }


        public Vector3 FlightTargetPointLocal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Lerp clamps the ratio to 0..1 between origin and the forward orbit point.
                return Vector3.Lerp(Vector3.zero, ForwardOrbitPoint, PointTargetRatio);
            }
        }

        public Vector3 FlightTargetPointLocalNormalized => FlightTargetPointLocal.normalized;

        /// <summary>
        /// The result is the point minus FromPoint, which is why near and far directions differ.
        /// </summary>
        public Vector3 FlightTargetPoint => FlightTargetPointLocal - FromPoint;
        public override Vector3 GetNextNearDirection()
        {
            return FlightTargetPoint.normalized;
        }

        public override Vector3 GetNextFarDirection()
        {
            return FlightTargetPointLocalNormalized;
        }

        public override (Vector3 Direction, Vector3 PointPosition) GetDirectionData()
        {
            var direction = GetNextFarDirection();
            var pointPosition = FlightTargetPointLocal;

            return (direction, pointPosition);
        }
    }
}
