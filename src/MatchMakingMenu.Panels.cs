using UnityEngine.UIElements;

public partial class MatchMakingMenu
{
    /// <summary>
    /// The main menu's host button: the host panel opens and the join panel closes (and goes
    /// inactive).
    /// </summary>
    public void OnCreateGameStartButtonClicked(ClickEvent evt)
    {
        ShowPanel(_hostPanel, _matchMakingJoinPanel.joinPanel);
        _matchMakingJoinPanel.OnActiveChanged(false);
    }

    /// <summary>
    /// The main menu's join button: the join panel (the ship list) opens, active, and the host
    /// panel closes.
    /// </summary>
    public void OnShipListStartButtonClicked(ClickEvent evt)
    {
        ShowPanel(_matchMakingJoinPanel.joinPanel, _hostPanel);
        _matchMakingJoinPanel.OnActiveChanged(true);
    }

    private static void ShowPanel(VisualElement show, VisualElement hide)
    {
        hide?.SetVisible(false);
        if (show == null)
            return;
        show.SetVisible(true);
        show.Focus();
    }
}
