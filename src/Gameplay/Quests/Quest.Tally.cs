using System;
using System.Collections.Generic;

namespace Gameplay.Quests
{
    public partial class Quest
    {
        /// <summary>
        /// The general properties of the quest's asset; none without an asset.
        /// </summary>
        public List<QuestGeneralProperty> GeneralProperties => Asset != null ? Asset.GeneralProperties : new List<QuestGeneralProperty>();
    }

    public partial class QuestAsset
    {
        /// <summary>
        /// Properties that change how the quest is played and scored.
        /// </summary>
        public List<QuestGeneralProperty> GeneralProperties = new List<QuestGeneralProperty>();

        public QuestType questType => QuestType;
    }

    /// <summary>
    /// One general property set on a quest.
    /// </summary>
    [Serializable]
    public class QuestGeneralProperty
    {
        public GeneralProperty Property;
    }

    /// <summary>
    /// What a quest asks beyond its objectives: to defeat all enemies, or all instigators.
    /// </summary>
    public enum GeneralProperty
    {
        DefeatAllEnemies,
        DefeatAllInstigators
    }
}
