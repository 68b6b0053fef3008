using System;

namespace ResourceAssets
{
    /// <summary>
    /// A reference to Achievement asset by its id.
    /// </summary>
    [Serializable]
    public class AchievementRef : ResourceAssetRef<AchievementContainer, Achievement, AchievementDef>
    {
    }
}
