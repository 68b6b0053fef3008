using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CompositeSpacePlatformNodeCollection asset by its id.
    /// </summary>
    [Serializable]
    public class CompositeSpacePlatformNodeCollectionRef : TypedAssetRef<Gameplay.SpacePlatforms.CompositeSpacePlatformNodeCollection>
    {
    }
}
