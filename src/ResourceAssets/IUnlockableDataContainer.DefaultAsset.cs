using System.Linq;
using ResourceAssets;

public partial interface IUnlockableDataContainer
{
    /// <summary>
    /// The asset shown when nothing else is chosen: the container's first asset, or null.
    /// </summary>
    IResourceAsset GetDefaultAsset()
    {
        return (this as ResourceAssetContainerBase)?.AllAssets?.FirstOrDefault();
    }
}
