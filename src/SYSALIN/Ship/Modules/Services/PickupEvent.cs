namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Something handed out to the crew, as game events record it.
    /// </summary>
    public class PickupEvent
    {
        public object Item { get; private set; }

        public static PickupEvent Create<TItem>(TItem item)
        {
            return new PickupEvent { Item = item };
        }
    }
}
