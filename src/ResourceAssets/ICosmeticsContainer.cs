namespace ResourceAssets
{
    /// <summary>
    /// A container of player cosmetics.
    /// </summary>
    public interface ICosmeticsContainer
    {
    }
}
