/// <summary>
/// The state names the player HUD widgets switch between.
/// </summary>
public static class PlayerHUDWidget
{
    public const string NORMAL_STATE = "normal";
    public const string HOVER_STATE = "hover";
}
