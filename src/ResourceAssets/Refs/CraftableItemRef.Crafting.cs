public partial class CraftableItemRef
{
    /// <summary>
    /// The id of the craftable, as crafting and the pools know it.
    /// </summary>
    public GUIDUnion GetCraftingGUID() => guid;
}
