/*
 * Path calculator that steers toward an anchor point, read in world space or offset from a
 * reference transform turned only about Y. The near direction aims at a random point around the
 * anchor, and the far direction aims at the anchor itself. The direction data pairs the far
 * direction with the unrotated AnchorPoint.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public class DataPathCalculatorAnchor : DataPathCalculator
    {
        /// <summary>
        /// World and Local both use AnchorPoint as given, and only YRotated places it relative to
        /// ReferenceTransform.
        /// </summary>
        public enum AnchorType
        {
            World,
            YRotated,
            Local,
        }
        
        /// <summary>
        /// Radius of the random offset added in the near direction; 0 removes the jitter.
        /// </summary>
        public float RandomAnchorDistance;
        
        [System.NonSerialized] public Vector3 AnchorPoint;
        [System.NonSerialized] public Transform ReferenceTransform;
        public AnchorType Type;
        public float ConsiderReachedRange;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Vector3 GetNextNearDirection()
        {
            Vector3 randomPoint;

            switch(Type)
            {
                case AnchorType.World:
                {
                    randomPoint = AnchorPoint;

                    break;
                }

                case AnchorType.YRotated:
                {
                    // Only the yaw of the reference's rotation is kept, so the anchor turns about Y but
                    // never tilts.
                    var eulerAng = (ReferenceTransform?.rotation ?? Quaternion.identity).eulerAngles;
                    var rot = Quaternion.Euler(0.0f, eulerAng.y, 0.0f);

                    // ReferenceTransform must be set for YRotated; the ?. above only covers the
                    // rotation lookup.
                    randomPoint = ReferenceTransform.position + rot * AnchorPoint;

                    break;
                }

                default:
                {
                    randomPoint = AnchorPoint;

                    break;
                }
            }
            
            // insideUnitSphere returns a point within radius 1, so the offset is at most
            // RandomAnchorDistance long. Example: RandomAnchorDistance 10 aims anywhere up to 10 m
            // from the anchor.
            var randomCubeCentered = UnityEngine.Random.insideUnitSphere;

            var offset = new Vector3(randomCubeCentered.x, randomCubeCentered.y, randomCubeCentered.z) * RandomAnchorDistance;

            var finalPoint = randomPoint + offset;

            // If the aimed point equals FromPoint, normalized yields the zero vector.
            return (finalPoint - FromPoint).normalized;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Vector3 GetNextFarDirection()
        {
            Vector3 randomPoint;

            switch(Type)
            {
                case AnchorType.World:
                {
                    randomPoint = AnchorPoint;

                    break;
                }

                case AnchorType.YRotated:
                {
                    var eulerAng = (ReferenceTransform?.rotation ?? Quaternion.identity).eulerAngles;
                    var rot = Quaternion.Euler(0.0f, eulerAng.y, 0.0f);

                    randomPoint = ReferenceTransform.position + rot * AnchorPoint;
                    break;
                }

                default:
                {
                    randomPoint = AnchorPoint;
                    break;
                }
            }

            // No random offset is added here, so repeated calls from the same point give the same
            // direction.
            return (randomPoint - FromPoint).normalized;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override (Vector3 Direction, Vector3 PointPosition) GetDirectionData()
        {
            var direction = GetNextFarDirection();

            // The returned point is AnchorPoint as stored, not the rotated position used for
            // YRotated directions.
            return (direction, AnchorPoint);
        }
    }
}
