using System.Collections;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The mover's turning toward a look-at target, and its reading of the ground below.
    /// </summary>
    public partial class NpcShipMover
    {
        /// <summary>
        /// Each frame turns the ship toward its command's target at its turn speed.
        /// </summary>
        public IEnumerator RotatePerFrame()
        {
            while (true)
            {
                TurnTowardsTarget();
                yield return null;
            }
        }

        /// <summary>
        /// Turns the ship one frame's worth toward its command's target at its turn speed.
        /// </summary>
        public void TurnTowardsTarget()
        {
            var toTarget = CurrentCommand.targetPosition - transform.position;
            if (toTarget != Vector3.zero)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(toTarget), TurnSpeed * Time.deltaTime);
            }
        }

        /// <summary>
        /// Whether the ground below <paramref name="worldPosition"/> lies farther than the hull's
        /// <paramref name="radius"/> plus <paramref name="clearance"/>; open space with no ground
        /// below counts as above ground too.
        /// </summary>
        public bool CalculateHeightAboveGround(Vector3 position, Vector3 worldPosition, float radius, float clearance)
        {
            return !Physics.Raycast(worldPosition, Vector3.down, out var hit) || hit.distance > radius + clearance;
        }
    }
}
