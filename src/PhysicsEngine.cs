using System.Collections.Generic;
using Gameplay.SpacePlatforms;

/// <summary>
/// The physics simulation's bookkeeping of which bodies move with which platform.
/// </summary>
public class PhysicsEngine
{
    private static PhysicsEngine instance;

    public static PhysicsEngine Instance => instance ?? (instance = new PhysicsEngine());

    public readonly Dictionary<LocalPhysicsBody, SpacePlatform> BodyPlatforms = new Dictionary<LocalPhysicsBody, SpacePlatform>();

    /// <summary>
    /// Puts the body on the platform, off any platform it was on; false for no body or platform.
    /// </summary>
    public bool TryAddBodyToPlatform(LocalPhysicsBody body, SpacePlatform platform)
    {
        if (body == null || platform == null)
            return false;
        BodyPlatforms[body] = platform;
        body.Platform = platform;
        return true;
    }
}
