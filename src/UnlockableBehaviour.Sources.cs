using System;
using System.Collections.Generic;
using ResourceAssets;

public partial class UnlockableBehaviour
{
    /// <summary>
    /// Drop chance in percent by source text, before difficulty levels add theirs.
    /// </summary>
    public Dictionary<string, float> BaseDropChances = new Dictionary<string, float>();

    public UnlockAchievementData AchievementData = new UnlockAchievementData();

    /// <summary>
    /// The DLCs that grant the item.
    /// </summary>
    public List<GameDLCRef> AssociatedDLC = new List<GameDLCRef>();

    /// <summary>
    /// The assets whose drops favour this item.
    /// </summary>
    public List<GUIDUnion> FavouredBy = new List<GUIDUnion>();

    public bool IsFavoured(GUIDUnion guid) => FavouredBy.Contains(guid);

    /// <summary>
    /// The achievement that unlocks the item.
    /// </summary>
    [Serializable]
    public class UnlockAchievementData
    {
        public AchievementDef AchievementDef = new AchievementDef();
    }
}
