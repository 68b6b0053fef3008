using ResourceAssets;

/// <summary>
/// InscriptionTab as the fabricator terminal drives it: redrawn, told of new unlocks, and its
/// action button turned on and off.
/// </summary>
public partial class InscriptionTab
{
    /// <summary>
    /// Checks the inserted crate and the costs again.
    /// </summary>
    public void Refresh()
    {
        CheckErrors();
    }

    /// <summary>
    /// An item was added to the session's unlock pool: the shop offers it from now on.
    /// </summary>
    public void SessionBasedUnlockPoolItemAdded(GUIDUnion carryableGuid)
    {
        ShopPanel?.Refresh();
        CheckErrors();
    }

    public void SetControlButtonInteractable(bool interactable)
    {
        actionButton?.SetEnabled(interactable);
    }
}
