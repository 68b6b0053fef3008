public partial class SelectableVE
{
    public const string ACTIONS_MENU_OPEN_STYLE = "actions-menu-open";

    /// <summary>
    /// Marks the toggle of a player's actions menu as open.
    /// </summary>
    public void TestPlayerActionsMenuOpened() => AddToClassList(ACTIONS_MENU_OPEN_STYLE);

    public void TestPlayerActionsMenuClosed() => RemoveFromClassList(ACTIONS_MENU_OPEN_STYLE);
}
