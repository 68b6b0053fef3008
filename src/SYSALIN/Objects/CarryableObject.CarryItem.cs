namespace SYSALIN.Objects
{
    /// <summary>
    /// The carryable as an item: its kind, its item id and its id local to this client.
    /// </summary>
    public partial class CarryableObject
    {
        public CarryItemType CarryItemType;
        public int CarryItemId;
        public int CarryItemLocalId;
    }
}
