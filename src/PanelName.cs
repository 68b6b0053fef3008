/// <summary>
/// The main menu's panels that MainMenuController opens.
/// </summary>
public enum PanelName
{
    Title,
    Changelog
}
