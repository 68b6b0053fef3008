using ResourceAssets;

/// <summary>
/// References the game keeps at hand by role, as its asset set-up gives them.
/// </summary>
public static class AddressableReferenceManager
{
    /// <summary>
    /// The quest of each galaxy map game mode.
    /// </summary>
    public static class QuestReferences
    {
        public static QuestAssetRef Default;
        public static LoadoutChallengeQuestAssetRef LoadoutChallengeQuest;
        public static SurvivorQuestAssetRef SurvivorQuest;
    }
}
