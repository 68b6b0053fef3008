namespace Gameplay.Quests
{
    /// <summary>
    /// Input for generating one objective of a section (see QuestObjectiveGenerationResults).
    /// </summary>
    public struct QuestObjectiveGenerationParameters
    {
    }
}
