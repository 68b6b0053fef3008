using System.Collections.Generic;
using Gameplay.Quests;

/// <summary>
/// The session being played: its sector, with the quest assigned to it.
/// </summary>
public partial class SessionManager
{
    private static SessionManager _instance;

    public static SessionManager Instance => _instance ??= new SessionManager();

    /// <summary>
    /// The session's sector; an endless session plays an EndlessSector.
    /// </summary>
    public SessionSector Sector = new SessionSector();

    public static bool TryGetInstance(out SessionManager sessionManager)
    {
        sessionManager = Instance;
        return sessionManager != null;
    }
}

/// <summary>
/// The sector a session plays: how its quest progresses and which quest it has.
/// </summary>
public class SessionSector
{
    public QuestProgressMode Mode = QuestProgressMode.FreePlay;

    /// <summary>
    /// The sector's quest; null before one is assigned.
    /// </summary>
    public Quest AssignedQuest;

    public Quest GetAssignedQuest() => AssignedQuest;

    /// <summary>
    /// The assigned quest when it is of that kind; null otherwise.
    /// </summary>
    public T GetAssignedQuest<T>() where T : Quest => AssignedQuest as T;

    public bool TryGetAssignedQuest<T>(out T quest) where T : Quest
    {
        quest = AssignedQuest as T;
        return quest != null;
    }
}

/// <summary>
/// The sector of an endless session: its seed, and the tally of its objectives once written.
/// </summary>
public class EndlessSector : SessionSector
{
    public int seed;

    public readonly Dictionary<int, EndlessQuest.ObjectiveCompletion> ObjectivesCompleted = new Dictionary<int, EndlessQuest.ObjectiveCompletion>();
}

/// <summary>
/// The endless quests made in this run, by seed.
/// </summary>
public class EndlessQuestStore
{
    private static readonly EndlessQuestStore _instance = new EndlessQuestStore();

    public readonly Dictionary<int, EndlessQuest> EndlessQuests = new Dictionary<int, EndlessQuest>();

    public static bool TryGetInstance(out EndlessQuestStore store)
    {
        store = _instance;
        return store != null;
    }

    public static void Register(EndlessQuest quest)
    {
        _instance.EndlessQuests[quest.Seed] = quest;
    }
}
