using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to MissionData asset by its id.
    /// </summary>
    [Serializable]
    public class MissionDataRef : TypedAssetRef<MissionData>
    {
    }
}
