public partial class GameManager
{
    /// <summary>
    /// The HUD panel of the running game.
    /// </summary>
    public static HudPanel hudPanel = new HudPanel();
}
