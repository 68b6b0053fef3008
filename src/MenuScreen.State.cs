using UnityEngine.UIElements;

public abstract partial class MenuScreen
{
    /// <summary>
    /// The element that holds the screen and takes its navigation.
    /// </summary>
    public VisualElement containerVE;

    public MenuState currentState = MenuState.Hidden;
}

/// <summary>
/// Where a menu screen is in showing.
/// </summary>
public enum MenuState
{
    Hidden,
    Transitioning,
    Visible
}
