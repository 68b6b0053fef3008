/*
 * Draws a capsule collider's outline with Gizmos in world space, from the collider's transform,
 * center, height, radius and direction.
 */
using UnityEngine;

namespace Gameplay.SpacePlatforms {
    /// <summary>
    /// Gizmo drawing of the platform's capsule colliders.
    /// </summary>
    public partial class SimulatedMovingSpacePlatform {
        /// <summary>
        /// Draws a capsule as the two end spheres joined by four lines along its axis.
        /// </summary>
        public void DrawCapsuleCollider(CapsuleCollider capsule) {
            var capsuleTransform = capsule.transform;
            // Direction 0 is the local X axis and 2 is the Z axis; any other value uses Y.
            var axis = capsule.direction == 0 ? capsuleTransform.right
                : capsule.direction == 2 ? capsuleTransform.forward
                : capsuleTransform.up;
            var center = capsuleTransform.TransformPoint(capsule.center);
            // The distance from the center to each end sphere's center, clamped at zero: height 2
            // and radius 0.5 give 0.5, and height 0.6 with radius 0.5 gives 0, so both spheres
            // coincide.
            var halfSpan = Mathf.Max(0f, capsule.height * 0.5f - capsule.radius);
            var top = center + axis * halfSpan;
            var bottom = center - axis * halfSpan;

            Gizmos.DrawWireSphere(top, capsule.radius);
            Gizmos.DrawWireSphere(bottom, capsule.radius);

            // Crosses with right when the axis is up, because crossing two parallel vectors gives
            // zero and so no side direction.
            var side = Vector3.Cross(axis, axis == capsuleTransform.up ? capsuleTransform.right : capsuleTransform.up).normalized * capsule.radius;
            var otherSide = Vector3.Cross(axis, side).normalized * capsule.radius;
            Gizmos.DrawLine(top + side, bottom + side);
            Gizmos.DrawLine(top - side, bottom - side);
            Gizmos.DrawLine(top + otherSide, bottom + otherSide);
            Gizmos.DrawLine(top - otherSide, bottom - otherSide);
        }
    }
}
