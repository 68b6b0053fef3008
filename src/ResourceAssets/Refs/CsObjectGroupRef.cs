using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CsObjectGroup asset by its id.
    /// </summary>
    [Serializable]
    public class CsObjectGroupRef : TypedAssetRef<CsObjectGroup>
    {
    }
}
