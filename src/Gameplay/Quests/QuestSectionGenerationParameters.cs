namespace Gameplay.Quests
{
    /// <summary>
    /// Input for generating one section of an endless quest (see QuestSectionGenerationResults).
    /// </summary>
    public struct QuestSectionGenerationParameters
    {
    }
}
