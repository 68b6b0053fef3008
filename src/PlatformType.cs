/// <summary>
/// What a space platform is, as collisions tell them apart: a player's ship, a group of
/// platforms moving together, or an asteroid.
/// </summary>
public enum PlatformType
{
    PLAYER,
    GROUP,
    ASTEROID
}
