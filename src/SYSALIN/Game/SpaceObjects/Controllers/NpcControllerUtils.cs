using System.Runtime.CompilerServices;
using SYSALIN.Math;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// General utility methods related to controlling npc behaviours
    /// </summary>
    public static class NpcControllerUtils
    {
        /// <summary>
        /// Checks if the given point is a valid point we want our ships to go to
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPointValid(Vector3 point, int layerMask = -1)
        {
            // Checks a sphere of 5 units around the point; the point counts as valid only when
            // no collider on the given layers overlaps it (-1 means every layer).
            return !Physics.CheckSphere(point, 5, layerMask);
        }

        /// <summary>
        /// Returns true if the <paramref name="targetOrbitObject"/> is inside the attention range of the <paramref name="ship"/>
        /// </summary>
        /// <param name="ship">
        /// The ship to check the attention range of
        /// </param>
        /// <param name="targetOrbitObject">
        /// the space object to check if it's in the attention range of the <paramref name="ship"/>
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsShipInAttentionRange(Space.SpaceCraft ship, Space.OrbitObject targetOrbitObject)
        {
            // Strict comparison, so a target at exactly AttentionRange is out of range.
            return ship.targetingRadius >
                   Vector3.Distance(ship.transform.position, targetOrbitObject.transform.position);
        }

        /// <summary>
        /// Returns true if <paramref name="targetOrbitObject"/> is inside the <paramref name="ship"/>'s signature.
        /// </summary>
        /// <param name="ship">The ship to check the signature of.</param>
        /// <param name="targetOrbitObject">The orbit object to test against the ship.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInsideSpaceCraftSignature(Space.SpaceCraft ship, Space.OrbitObject targetOrbitObject)
        {
            // Strict comparison, so a target at exactly Signature distance is outside the
            // signature.
            return Vector3.Distance(targetOrbitObject.transform.position, ship.transform.position) < ship.Signature;
        }

        /// <summary>
        /// Gets a valid target position when the ship is on alert. 
        /// </summary>
        /// <param name="shipTransform">The transformation of the ship using this position it</param>
        /// <param name="centerPoint">The point around which the ship gets a random point on the circular arc</param>
        /// <param name="patrolCmd">An object containing various height and distance variables to get the circular path</param>
        /// <param name="useClosestLine">If true it works as the original otherwise it uses height offset and percentages</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 GetPointInAnnulus(Transform shipTransform, Vector3 centerPoint,
            PatrolCommand patrolCmd,
            bool useClosestLine = false)
        {
            // Width of the annulus band; for example, min 200 and max 500 gives 300.
            var distanceDifferenceFromMinToMax = patrolCmd.MaxMovementDist - patrolCmd.MinMovementDist;
            // Both edge points lie along a random horizontal direction, offset from centerPoint
            // later.
            var randomAngle = Random.Range(0, MathUtils.TAU);
            var randomDirection = new Vector3(Mathf.Cos(randomAngle), 0, Mathf.Sin(randomAngle));
            var closestPoint = randomDirection * patrolCmd.MinMovementDist;
            var farthestPoint = randomDirection * patrolCmd.MaxMovementDist;
            // Midpoint of the band, where the inner half ends and the outer half begins.
            var closestFarthestMidPoint = (closestPoint + farthestPoint) / 2f;

            var randomPointPosition = Vector3.zero;
            // Keeps only the local y of the ship, so horizonWorldPosition is the point straight
            // along the ship's parent up axis at its current height.
            var horizonLocalPosition = shipTransform.localPosition;
            horizonLocalPosition.x = 0;
            horizonLocalPosition.z = 0;
            var horizonWorldPosition = shipTransform.TransformPoint(horizonLocalPosition);
            // Points from that horizon point to the ship; the useClosestLine branch moves along it
            // by the band width.
            var directionalVectorTowardsPlanet = shipTransform.position - horizonWorldPosition;

            if (useClosestLine)
            {
                // The random angle goes into the z component as a plain distance, so z gains
                // between 0 and TAU units.
                var localRandomPosition =
                    new Vector3(0, patrolCmd.LowestHeightFromPlanetCenter, Random.Range(0, MathUtils.TAU));
                var worldRandomPosition = horizonWorldPosition + localRandomPosition;
                var directionalVectorTowardsPlanetNormalized = directionalVectorTowardsPlanet.normalized;
                var unitDirectionalVector = directionalVectorTowardsPlanetNormalized * distanceDifferenceFromMinToMax;
                randomPointPosition = worldRandomPosition + unitDirectionalVector;

                return randomPointPosition;
            }

            // Even split: below 0.5 picks the inner half of the band at the lowest height,
            // otherwise the outer half at the height midway between lowest and highest.
            var percentChoice = Random.Range(0.0f, 1.0f);
            var multiplicandDistance = Random.Range(0.0f, 1.0f);

            if (percentChoice < 0.5)
            {
                ComputeForTravel(closestFarthestMidPoint, closestPoint, centerPoint,
                    patrolCmd.LowestHeightFromPlanetCenter, multiplicandDistance);
            }
            else
            {
                // Height offset for the outer half; for example, lowest 100 and highest 300 gives
                // 200.
                ComputeForTravel(farthestPoint, closestFarthestMidPoint, centerPoint, patrolCmd.LowestHeightFromPlanetCenter
                    + (patrolCmd.HighestHeightFromPlanetCenter - patrolCmd.LowestHeightFromPlanetCenter) / 2
                    , multiplicandDistance);
            }
            // Holds whatever ComputeForTravel wrote into the captured randomPointPosition.
            return randomPointPosition;

            // Local function that writes to the captured randomPointPosition instead of returning
            // a value.
            void ComputeForTravel(
                Vector3 firstPoint, Vector3 secondPoint_, Vector3 thirdPoint_,
                float heightOffset, float percentOfAnnulus)
            {
                var difference = firstPoint - secondPoint_;
                var heightSum = thirdPoint_ + Vector3.up * heightOffset;
                // Interpolates from secondPoint_ toward firstPoint by the captured
                // multiplicandDistance, which is also passed as percentOfAnnulus, then adds the
                // center and the height.
                randomPointPosition = (multiplicandDistance * difference) + secondPoint_ + heightSum;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float GetPatrolPointYHeight(Transform shipTransform, Vector3 centerPoint)
        {
            // The dot with world up is just the ship's world y coordinate.
            var upVectorDotResult = Vector3.Dot(Vector3.up, shipTransform.position);
            float halfTwo = 0.5f;
            // Returns the ship's up.y scaled by 10000, negated when the world y is 0.5 or more.
            return (upVectorDotResult < halfTwo ? shipTransform.up.y : shipTransform.up.y * -1) * 10000;
        }
    }
}
