/// <summary>
/// The local player's game-wide controllers.
/// </summary>
public static class PlayerGameManager
{
    /// <summary>
    /// The player's data menus; set by the menu when it starts.
    /// </summary>
    public static UserDataMenuController playerDataMenuController;
}
