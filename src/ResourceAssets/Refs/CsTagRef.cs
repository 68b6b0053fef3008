using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CsTag asset by its id.
    /// </summary>
    [Serializable]
    public class CsTagRef : TypedAssetRef<Gameplay.Tags.CsTag>
    {
    }
}
