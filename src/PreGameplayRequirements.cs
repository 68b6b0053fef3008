using SYSALIN.Game.Player;

/// <summary>
/// What must stand before gameplay starts, as the hub reads it: the local player.
/// </summary>
public static class PreGameplayRequirements
{
    /// <summary>
    /// This machine's player; null before it has spawned.
    /// </summary>
    public static LocalPlayer LocalPlayer => LocalPlayer.Instance;
}
