using UnityEngine.UIElements;

public partial class UIManager
{
    /// <summary>
    /// The class that gives text the game's theme.
    /// </summary>
    public const string TEXT_THEME_CLASS = "text-element-theme";

    /// <summary>
    /// True while the UI manager waits on the player (a key bind waiting for its key), so screens
    /// stay open.
    /// </summary>
    public static bool IsActive() => Instance.PendingKeyBind != null;

    /// <summary>
    /// Gives every text element under the root the game's text theme.
    /// </summary>
    public static void SetTextElementTheme(VisualElement root)
    {
        root?.Query<TextElement>().ForEach(text => text.AddToClassList(TEXT_THEME_CLASS));
    }
}
