/// <summary>
/// A crate put into the inscription socket to be opened: how it is made up, the crate it was
/// made for when it is a specialty one, and whether it is still blank.
/// </summary>
public class CratePurchaseItem : CrateItem
{
    public CrateType crateType;

    /// <summary>
    /// For a specialty crate, the crate it adds to; null otherwise.
    /// </summary>
    public CratePurchaseItem specialCrateFor;

    /// <summary>
    /// Whether the crate is blank, with nothing inscribed yet.
    /// </summary>
    public bool Empty;
}
