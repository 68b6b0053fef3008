using UnityEngine;

namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// Aims turret mounts and their barrels: a mount aims along its forward axis, keeping the
    /// turret base's up as its up.
    /// </summary>
    public static class TurretManager
    {
        /// <summary>
        /// Turns the mount toward the point by at most its angular speed (radians a second) for
        /// this step; true while it has a point to turn to (the point is not at the mount itself).
        /// </summary>
        public static bool FireController(Transform mount, Vector3 baseUp, Vector3 targetPosition, float angularSpeed)
        {
            var direction = targetPosition - mount.position;
            if (direction.sqrMagnitude < Mathf.Epsilon)
            {
                return false;
            }

            var aimed = Quaternion.LookRotation(direction, baseUp);
            mount.rotation = Quaternion.RotateTowards(mount.rotation, aimed, angularSpeed * Mathf.Rad2Deg * Time.deltaTime);
            return true;
        }

        /// <summary>
        /// True when the mount's aim line passes ahead of it within the radius of the point.
        /// </summary>
        public static bool IsPointingAtPlanet(Transform mount, Vector3 baseUp, Vector3 targetPosition, float radius)
        {
            var toTarget = targetPosition - mount.position;
            if (Vector3.Dot(toTarget, mount.forward) <= 0f)
            {
                return false;
            }

            return Vector3.Cross(mount.forward, toTarget).magnitude <= radius;
        }

        /// <summary>
        /// Points one barrel straight at the point; a point at the barrel itself leaves it along
        /// the turret's forward.
        /// </summary>
        public static void SingleBarrelControllTowards(Transform barrel, Vector3 forward, Vector3 targetPosition)
        {
            var direction = targetPosition - barrel.position;
            barrel.rotation = Quaternion.LookRotation(direction.sqrMagnitude < Mathf.Epsilon ? forward : direction);
        }
    }
}
