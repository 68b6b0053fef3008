using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to RewardPool asset by its id.
    /// </summary>
    [Serializable]
    public partial class RewardPoolRef : ResourceAssetRef<RewardPoolContainer, RewardPool, RewardPoolDef>
    {
    }
}
