using UnityEngine.UIElements;

public partial class LobbyPanel
{
    /// <summary>
    /// The part of the panel that invites players: its invite button.
    /// </summary>
    public VisualElement InviteUserForm => _inviteFriendsButton;
}

public static partial class VisualElementExtensions
{
    /// <summary>
    /// Shows and enables the element, or hides and disables it.
    /// </summary>
    public static void SetActive(this VisualElement ve, bool active)
    {
        ve.SetEnabled(active);
        ve.SetVisible(active);
    }
}
