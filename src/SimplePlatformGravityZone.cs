
using Unity.Mathematics;


using UnityEngine;

using SYSALIN.Space;
using Gameplay.SpacePlatforms;

/// <summary>
///     A simple gravity zone that directs gravity towards the calculated direction of the platform instead of the world up direction.
/// </summary>
public class SimplePlatformGravityZone : PlatformGravityZone
{
    /// <summary>
    ///     Determines the direction of gravity towards the internal calculated up direction.
    /// </summary>
    /// <param name="position">The position of the character</param>
    /// <returns>A Vector3 variable that specifies the direction of gravity towards the calculated platform direction</returns>
    public override Vector3 DetermineGravityDirection(Vector3 position)
    {
        // This is the platform's height in the active space body's local space, and it is the
        // divisor below.
        var relY = SpaceBody.ActiveSpaceBody.transform.InverseTransformPoint(internalPlatform.transform.position).y;

        // Quaternion.Lerp clamps its factor to 0..1. For example, a world y of 5 and a local y of
        // 20 give 0.5, which is halfway between a yaw-only rotation and the full body rotation.
        var relRot = internalPlatform.transform.rotation *
            Quaternion.Lerp(
                Quaternion.Euler(0, SpaceBody.ActiveSpaceBody.transform.localRotation.eulerAngles.y, 0), 
                SpaceBody.ActiveSpaceBody.transform.localRotation, internalPlatform.transform.position.y * 2 / relY);

        var inverseUp = Quaternion.Inverse(relRot) * Vector3.up;

        // The platform's x scale sets the length of the result, so it acts as a gravity strength.
        return inverseUp.normalized * internalPlatform.transform.lossyScale.x;
    }
}
