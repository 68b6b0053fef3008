using ResourceAssets;

/// <summary>
/// What unlocking a reward gives: an item (a captain or a costume) or nothing.
/// </summary>
public class UnlockData
{
    public UnlockType UnlockType;
    public ItemUnlockType ItemUnlockType;
    public UnlockItemDef ItemDefinition;
}

/// <summary>
/// The kind of item an unlock gives.
/// </summary>
public enum ItemUnlockType
{
    Captain,
    Costume
}
