/// <summary>
/// The class names that place a screen: on screen, off screen, moving between the two, or with
/// every part hidden.
/// </summary>
public static class UIStates
{
    public const string ONSCREEN = "onscreen";
    public const string OFFSCREEN = "offscreen";
    public const string TRANSITION = "transition";
    public const string ALLHIDDEN = "all-hidden";
}
