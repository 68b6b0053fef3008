using ResourceAssets;

public partial interface IDefaultableMultiSlotContainer
{
    int GetNumberOfSlots() => Limit;

    /// <summary>
    /// The asset in the slot, or null past the last slot.
    /// </summary>
    IPresentableResourceAsset GetItemInSlot(int slot)
    {
        var assets = GetDefaultAssets();
        return assets != null && slot >= 0 && slot < assets.Count ? assets[slot] : null;
    }
}
