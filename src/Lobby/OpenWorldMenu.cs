using UnityEngine.UIElements;

/// <summary>
/// The open-world menu and its panels (entering a join code).
/// </summary>
public class OpenWorldMenu
{
    private static OpenWorldMenu _instance;

    public static OpenWorldMenu Instance => _instance ??= new OpenWorldMenu();

    public VisualElement EnterJoinCodeMenu = new VisualElement { name = "enter-join-code-menu" };
}
