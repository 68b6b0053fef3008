using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to SectorTwist asset by its id.
    /// </summary>
    [Serializable]
    public class SectorTwistRef : TypedAssetRef<SYSALIN.Client.Quests.SectorTwists.SectorTwist>
    {
    }
}
