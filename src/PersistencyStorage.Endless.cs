using ResourceAssets;

/// <summary>
/// The preserved quest as the endless quest reads it: the quest, and whether it is endless.
/// </summary>
public partial class PreservedQuest
{
    public QuestItemRef Quest => new QuestItemRef(QuestAsset);

    public bool Endless;
}

/// <summary>
/// A reference to a quest by its asset id; the quest is the one the running session plays.
/// </summary>
public class QuestItemRef : ResourceAssetRef
{
    public QuestItemRef(GUIDUnion guid) : base(guid)
    {
    }

    /// <summary>
    /// The running session's quest; null outside a session.
    /// </summary>
    public Gameplay.Quests.Quest Item => GameSession.Instance?.ActiveQuest;
}
