using SYSALIN.Game.Player;

/// <summary>
/// The running game as the client sees it: the local player.
/// </summary>
public static class CgGame
{
    public static Player Player => LocalPlayer.Instance;
}
