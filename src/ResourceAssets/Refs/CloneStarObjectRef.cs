using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to CloneStarObject asset by its id.
    /// </summary>
    [Serializable]
    public class CloneStarObjectRef : ResourceAssetRef<CloneStarObjectContainer, SYSALIN.AbstractCloneStarObject, CloneStarObjectDef>
    {
        public SYSALIN.AbstractCloneStarObject CloneStarObject => Asset;
    }
}
