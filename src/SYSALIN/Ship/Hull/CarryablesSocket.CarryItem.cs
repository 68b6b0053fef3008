namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The held carryable's item id.
    /// </summary>
    public partial class CarryablesSocket
    {
        /// <summary>The held carryable's CarryItemId, or -1 when the socket is empty.</summary>
        public int CarryableItemInteger => Payload != null ? Payload.CarryItemId : -1;
    }
}
