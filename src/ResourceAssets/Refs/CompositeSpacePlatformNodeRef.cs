using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CompositeSpacePlatformNode asset by its id.
    /// </summary>
    [Serializable]
    public class CompositeSpacePlatformNodeRef : TypedAssetRef<CompositeSpacePlatformNode>
    {
    }
}
