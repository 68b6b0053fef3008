namespace ResourceAssets
{
    /// <summary>
    /// A container with a default asset, handed out when the player has picked none.
    /// </summary>
    public interface IDefaultableResourceContainer
    {
        IResourceAsset GetDefaultAsset();
    }
}
