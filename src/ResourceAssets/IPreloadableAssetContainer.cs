using System.Collections.Generic;

namespace ResourceAssets
{
    /// <summary>
    /// A container that lists the assets to load before they are needed.
    /// </summary>
    public interface IPreloadableAssetContainer
    {
        List<ResourceAssetRef> AssetsToPreload();
    }
}
