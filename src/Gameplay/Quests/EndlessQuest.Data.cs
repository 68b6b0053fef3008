using System.Collections.Generic;

namespace Gameplay.Quests
{
    /// <summary>
    /// EndlessQuest's section data.
    /// </summary>
    public partial class EndlessQuest
    {
        public readonly EndlessQuestData Data = new EndlessQuestData();
    }

    /// <summary>
    /// The data of an endless quest's sections, by index.
    /// </summary>
    public class EndlessQuestData
    {
        public readonly List<EndlessQuestSectionData> Sections = new List<EndlessQuestSectionData>();

        /// <summary>
        /// The section's data; null past the last section.
        /// </summary>
        public EndlessQuestSectionData GetSectionData(int index)
        {
            return index >= 0 && index < Sections.Count ? Sections[index] : null;
        }

        /// <summary>
        /// The data of the section after the one at <paramref name="index"/>; null past the last.
        /// </summary>
        public EndlessQuestSectionData GetNextSectionData(int index)
        {
            return GetSectionData(index + 1);
        }
    }
}
