using UnityEngine.UIElements;

/// <summary>
/// The document a menu screen animates, and whether its exit animation is playing.
/// </summary>
public class MenuScreenComponent
{
    public UIDocument doc;
    public bool PlayingExitAnimation;
}
