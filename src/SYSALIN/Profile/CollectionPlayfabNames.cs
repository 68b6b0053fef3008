namespace SYSALIN.Profile
{
    /// <summary>
    /// The names the item collections are stored under in the cloud; an asset container names its
    /// collection with one of these.
    /// </summary>
    public static class CollectionPlayfabNames
    {
        public const string Consumable = "Consumable";
    }
}
