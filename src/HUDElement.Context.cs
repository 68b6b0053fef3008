public abstract partial class HUDElement
{
    /// <summary>
    /// What the element sees of the HUD around it.
    /// </summary>
    public HUDContext _context = new HUDContext();
}

/// <summary>
/// The HUD a HUD element belongs to, as the element reads it.
/// </summary>
public class HUDContext
{
    /// <summary>
    /// The scene's HUD; null before it wakes.
    /// </summary>
    public SYSALIN.Game.Player.HUD HUD => SYSALIN.Game.Player.HUD.I;
}
