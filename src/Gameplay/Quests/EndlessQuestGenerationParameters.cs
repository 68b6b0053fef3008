namespace Gameplay.Quests
{
    /// <summary>
    /// Settings an endless quest is generated from; EndlessQuestConfiguration.GenerateBaseParameters makes them.
    /// </summary>
    public struct EndlessQuestGenerationParameters
    {
    }
}
