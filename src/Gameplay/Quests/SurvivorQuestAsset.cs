namespace Gameplay.Quests
{
    /// <summary>
    /// The quest asset of a survivor run, whose mutator choices are not saved with the quest.
    /// </summary>
    public class SurvivorQuestAsset : QuestAsset
    {
    }
}
