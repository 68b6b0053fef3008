/// <summary>
/// SharedPlayerHUDData's player: whose HUD it is, when the cursor leaves it, and the icon of a
/// role.
/// </summary>
public partial class SharedPlayerHUDData
{
    /// <summary>
    /// The cloud id of the player the HUD shows.
    /// </summary>
    public string CloudId;

    /// <summary>
    /// Sent when the cursor leaves the player's HUD.
    /// </summary>
    public EventVariable<bool> OnCursorOut = new EventVariable<bool>();

    /// <summary>
    /// The icon text of a role; empty when no role is assigned.
    /// </summary>
    public string GetRoleIcon(EPlayerRole role)
    {
        return role == EPlayerRole.None ? string.Empty : $"<sprite name=\"Role_{role}\">";
    }
}
