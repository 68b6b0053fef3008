using Gameplay.SpacePlatforms;

public abstract partial class PlatformGravityZone
{
    /// <summary>
    /// The platform the zone belongs to, whose pose the zone's gravity follows.
    /// </summary>
    public SpacePlatform internalPlatform => Platform;
}
