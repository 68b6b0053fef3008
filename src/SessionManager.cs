using Gameplay.Quests;

/// <summary>
/// The session being played: its sector, with the quest assigned to it.
/// </summary>
public partial class SessionManager
{
    private static SessionManager _instance;

    public static SessionManager Instance => _instance ??= new SessionManager();

    public readonly SessionSector Sector = new SessionSector();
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
}
