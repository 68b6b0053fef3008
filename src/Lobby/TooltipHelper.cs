/// <summary>
/// Localization keys of the lobby's tooltips.
/// </summary>
public static class TooltipHelper
{
    /// <summary>
    /// Each key's string is spelled exactly like its constant, so a rename must keep the string or
    /// the lookup key changes.
    /// </summary>
    public const string TOOLTIP_CHANGE_GAME_NAME = "TOOLTIP_CHANGE_GAME_NAME";
    public const string TOOLTIP_CANT_CHANGE_GAME_NAME = "TOOLTIP_CANT_CHANGE_GAME_NAME";
    public const string TOOLTIP_CHANGE_PLAYER_LIMIT = "TOOLTIP_CHANGE_PLAYER_LIMIT";
    public const string TOOLTIP_CANT_CHANGE_PLAYER_LIMIT = "TOOLTIP_CANT_CHANGE_PLAYER_LIMIT";
}
