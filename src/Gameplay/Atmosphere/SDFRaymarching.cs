using UnityEngine;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// Tests against a room's signed distance data, in the room's local space.
    /// </summary>
    public static class SDFRaymarching
    {
        private const float GradientStep = 0.01f;

        /// <summary>
        /// True when a sphere at the local point reaches the room's surface; the hit point is the
        /// surface point nearest the centre, found along the distance field's gradient.
        /// </summary>
        public static bool SphereBoxIntersect(Vector3 localPoint, float radius, MeshRepresentation mesh, out Vector3 hitPoint)
        {
            hitPoint = localPoint;
            if (mesh == null)
            {
                return false;
            }

            float distance = mesh.GetSignedDistanceValue(localPoint);
            Vector3 gradient = new Vector3(
                mesh.GetSignedDistanceValue(localPoint + Vector3.right * GradientStep) - mesh.GetSignedDistanceValue(localPoint - Vector3.right * GradientStep),
                mesh.GetSignedDistanceValue(localPoint + Vector3.up * GradientStep) - mesh.GetSignedDistanceValue(localPoint - Vector3.up * GradientStep),
                mesh.GetSignedDistanceValue(localPoint + Vector3.forward * GradientStep) - mesh.GetSignedDistanceValue(localPoint - Vector3.forward * GradientStep));

            if (gradient.sqrMagnitude > 0f)
            {
                hitPoint = localPoint - gradient.normalized * distance;
            }

            return Mathf.Abs(distance) <= radius;
        }
    }
}
