using SYSALIN.Game.Player;

public partial class LocalPlayerManager
{
    /// <summary>
    /// The one manager of the local side of the client.
    /// </summary>
    public static LocalPlayerManager Instance { get; } = new LocalPlayerManager();

    /// <summary>
    /// The first (only) local player's character; null until the local player has spawned.
    /// </summary>
    public LocalPlayer FirstLocalActor => LocalPlayer.Instance;
}
