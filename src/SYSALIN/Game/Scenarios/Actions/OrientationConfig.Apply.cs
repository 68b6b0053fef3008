using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    /// <summary>
    /// Turns a spawned object as the orientation config says: as given, toward the trigger, an
    /// object or the player ship, or at random; the offset turns it further about its vertical
    /// axis and the jitter adds a random part.
    /// </summary>
    public partial struct OrientationConfig
    {
        /// <summary>
        /// Turns the target; a mode whose point is missing leaves it at the configured
        /// orientation.
        /// </summary>
        public void ApplyObjectOrientation(object source, GameSessionSector sector, OrbitObject trigger, Component target)
        {
            if (target == null)
            {
                return;
            }
            Vector3 position = target.transform.position;
            Vector3? lookAt = null;
            switch (orientationMode)
            {
                case OrientationMode.PointAtTrigger:
                    if (trigger != null)
                    {
                        lookAt = trigger.Position;
                    }
                    break;
                case OrientationMode.PointAtObject:
                case OrientationMode.ObjectRef:
                    if (GameProgram.TryFind(orientationObjectRequired, out var found))
                    {
                        lookAt = found.Position;
                    }
                    break;
                case OrientationMode.PointAtPlayerShip:
                case OrientationMode.LookAtPlayer:
                    var ship = PlayerControlledShip.LocalPlayerShip;
                    if (ship != null)
                    {
                        lookAt = ship.Position;
                    }
                    break;
                case OrientationMode.Random:
                    target.transform.rotation = Quaternion.Euler(Random.insideUnitSphere * 180f) * orientation;
                    return;
            }
            Quaternion rotation = lookAt.HasValue && lookAt.Value != position
                ? Quaternion.LookRotation(lookAt.Value - position) * orientation
                : orientation;
            target.transform.rotation = rotation;
        }
    }
}
