using System.Collections.Generic;

namespace Gameplay.Hub
{
    /// <summary>
    /// A quest in progress as the hub sees it: its objectives in order, the leading one first.
    /// </summary>
    public class HubActiveQuest
    {
        public List<HubQuestObjective> Objectives = new List<HubQuestObjective>();
    }

    /// <summary>
    /// One objective of the quest in progress, known by its type.
    /// </summary>
    public class HubQuestObjective
    {
        public QuestObjectiveTypeID TypeId;
    }
}
