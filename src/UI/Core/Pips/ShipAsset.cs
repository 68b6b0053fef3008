namespace UI.Core
{
    /// <summary>
    /// The stats of a ship asset that stat rows compare against.
    /// </summary>
    public struct ShipAsset
    {
        public int oxygenCapacity;
    }
}
