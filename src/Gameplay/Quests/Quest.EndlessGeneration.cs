using System.Collections.Generic;
using ResourceAssets;

namespace Gameplay.Quests
{
    /// <summary>
    /// Quest as the endless generator builds it: made from its asset, with the generation seed and
    /// the space objects set for it, and the krakens it starts with.
    /// </summary>
    public partial class Quest
    {
        public Quest()
        {
        }

        public Quest(QuestAsset questAsset)
        {
            Asset = questAsset;
            if (questAsset != null)
            {
                AssetName = questAsset.name;
                QuestType = questAsset.QuestType;
            }
        }

        /// <summary>
        /// The seed the generation runs from instead of the session's; null when none is set.
        /// </summary>
        public Gus GenerationGusOverride;

        /// <summary>
        /// The space objects the generation places instead of the sectors' own; null when none are set.
        /// </summary>
        public List<FenbeRoObjectRef> SpaceObjectOverride;

        /// <summary>
        /// Whether the quest runs on without an end, as endless quests do.
        /// </summary>
        public bool EndlessMode;

        public List<StartingKrakens> StartingKrakens = new List<StartingKrakens>();
    }
}
