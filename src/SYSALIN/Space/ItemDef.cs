namespace ResourceAssets
{
    /// <summary>
    /// The definition of a clone-star object that is an item: something an inventory can spawn
    /// into the world.
    /// </summary>
    [System.Serializable]
    public class ItemDef : CloneStarObjectDef
    {
    }
}
