/// <summary>
/// What unlocks an item: nothing (it is always available), or owning an item.
/// </summary>
public enum UnlockType
{
    None,
    Item
}
