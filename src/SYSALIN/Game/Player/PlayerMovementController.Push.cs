using UnityEngine;

namespace SYSALIN.Game.Player
{
    public partial class PlayerMovementController
    {
        /// <summary>
        /// Pushes the player away from the point with the given force. Where the player stands
        /// on the point, it is pushed along the line from the fallback point through the point.
        /// Stopping first clears the player's velocity so the push alone moves it.
        /// </summary>
        public void ApplyForceAwayFromPoint(float force, Vector3 point, Vector3 fallbackPoint, bool stopFirst)
        {
            Vector3 direction = owner.transform.position - point;
            if (direction.sqrMagnitude < 0.0001f)
            {
                direction = point - fallbackPoint;
            }
            if (direction.sqrMagnitude < 0.0001f)
            {
                direction = Vector3.up;
            }
            if (stopFirst)
            {
                var body = owner.Locomotion != null ? owner.MainRigidbody : null;
                if (body != null)
                {
                    body.velocity = Vector3.zero;
                }
            }
            Move(direction.normalized * force);
        }
    }
}
