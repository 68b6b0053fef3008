namespace ResourceAssets
{
    /// <summary>
    /// A container whose assets can be bought or crafted.
    /// </summary>
    public interface ICraftableDataContainer
    {
    }
}
