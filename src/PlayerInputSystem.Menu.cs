/// <summary>
/// Whether escape may open the game menu once the cursor is shown.
/// </summary>
public partial class PlayerInputSystem
{
    /// <summary>
    /// True unless something turns it off (a screen that keeps escape for itself).
    /// </summary>
    public bool CanOpenMenu { get; set; } = true;
}
