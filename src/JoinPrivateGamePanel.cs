using UnityEngine.UIElements;

/// <summary>
/// The main menu's panel for joining a private game: its root and its navigator.
/// </summary>
public class JoinPrivateGamePanel
{
    public VisualElement Root;
    public NavigatorVE Navigator;

    public JoinPrivateGamePanel(VisualElement root)
    {
        Root = root ?? new VisualElement();
        Navigator = Root.Q<NavigatorVE>() ?? new NavigatorVE();
    }
}
