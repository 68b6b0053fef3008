/// <summary>
/// What a space platform is, as collisions tell them apart: a player's ship, a group of
/// platforms moving together, or an asteroid. PC and CONSOLE are the system a player plays on, as
/// PlatformServices.GetPlatformType answers it.
/// </summary>
public enum PlatformType
{
    PLAYER,
    GROUP,
    ASTEROID,
    PC,
    CONSOLE
}
