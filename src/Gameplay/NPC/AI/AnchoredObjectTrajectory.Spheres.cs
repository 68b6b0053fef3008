using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class AnchoredObjectTrajectory
    {
        /// <summary>
        /// The index of the sphere the trajectory runs in.
        /// </summary>
        public int SphereIndex;

        /// <summary>
        /// The estimated path length from a point in one sphere to another sphere: how far the
        /// point lies from the reference distance, plus one reference distance for every sphere
        /// crossed between the two indices.
        /// </summary>
        /// <param name="fromSphereIndex">The sphere the point is in.</param>
        /// <param name="toSphereIndex">The sphere to reach.</param>
        /// <param name="point">The point, relative to its sphere's centre.</param>
        /// <param name="referenceDistance">The reference distance of the test (e.g. to the sphere centre or to the spawn).</param>
        /// <param name="countStartSphere">When set, leaving the start sphere counts as one more crossing.</param>
        public float GetDistancePointAStarTypeLogic(int fromSphereIndex, int toSphereIndex, Vector3 point, float referenceDistance, bool countStartSphere)
        {
            int crossings = Mathf.Abs(toSphereIndex - fromSphereIndex);
            if (countStartSphere)
            {
                crossings++;
            }

            return Mathf.Abs(point.magnitude - referenceDistance) + crossings * referenceDistance;
        }
    }
}
