public partial interface IDefaultableMultiSlotContainer
{
    /// <summary>
    /// The id of the item in the slot; empty past the last slot.
    /// </summary>
    GUIDUnion this[int slot] => GetItemInSlot(slot)?.AssetGuid ?? GUIDUnion.Empty;

    /// <summary>
    /// The id of the container's default item; empty when the container keeps none.
    /// </summary>
    GUIDUnion DefaultContainer => (this as IUnlockableDataContainer)?.DefaultContainer ?? GUIDUnion.Empty;
}
