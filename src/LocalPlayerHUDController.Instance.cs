using Client.Player.Interactions;

/// <summary>
/// LocalPlayerHUDController as the HUD pieces find it: the one made last, its player's
/// interactions, and a test for "is there one" as Unity objects have.
/// </summary>
public partial class LocalPlayerHUDController
{
    /// <summary>
    /// The controller made last; null before the HUD makes one.
    /// </summary>
    public static LocalPlayerHUDController Instance { get; private set; }

    /// <summary>
    /// The local player's interactions whose reticles the HUD shows.
    /// </summary>
    public LocalPlayerInteractions localPlayerInteractions = new LocalPlayerInteractions();

    public LocalPlayerHUDController()
    {
        Instance = this;
    }

    /// <summary>
    /// True when there is a controller.
    /// </summary>
    public static implicit operator bool(LocalPlayerHUDController controller)
    {
        return controller != null;
    }
}
