using RSG;

/// <summary>
/// The main menu's screens that can be asked for by name.
/// </summary>
public enum MenuActivePanel
{
    MainMenu
}

public partial class MainMenuService
{
    /// <summary>
    /// The name of the panel shown last; empty before any was shown.
    /// </summary>
    public string ActivePanelName { get; private set; } = string.Empty;

    public bool CanvasVisible { get; private set; } = true;

    /// <summary>
    /// Whether the menu's interfaces were forced into view.
    /// </summary>
    public bool InterfacesForcedVisible { get; private set; }

    /// <summary>
    /// The invite panel's answer while it is open: its progress reports the choice made
    /// (0 invite back, 1 join the sender, anything else stay); null when none is open.
    /// </summary>
    public Promise PendingInvite { get; private set; }

    public void ShowScreen(MenuActivePanel panel) => ActivePanelName = panel.ToString();

    public void ShowSinglePanel(string panelName) => ActivePanelName = panelName ?? string.Empty;

    public string GetActivePanelName() => ActivePanelName;

    public void SetCanvasVisible(bool visible) => CanvasVisible = visible;

    public void ForceShowInterfaces() => InterfacesForcedVisible = true;

    /// <summary>
    /// Opens the group invite popup headed by the sender's name; the promise reports the choice as
    /// progress: its confirm button joins (1), its cancel button stays (2).
    /// </summary>
    public IPromise ShowInvite(string senderName)
    {
        var invite = new Promise();
        PendingInvite = invite;
        void Answer(float choice)
        {
            PendingInvite = null;
            invite.ReportProgress(choice);
        }

        MenuScreenController.Instance.ShowGroupInvitePopup(senderName, string.Empty, () => Answer(1f), () => Answer(2f));
        return invite;
    }
}
