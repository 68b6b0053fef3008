using UI.Ping;

/// <summary>
/// The in-game HUD panel and the displays it holds.
/// </summary>
public class HudPanel
{
    /// <summary>
    /// The map marker display.
    /// </summary>
    public readonly MarkerMapDisplay mmd = new MarkerMapDisplay();
}
