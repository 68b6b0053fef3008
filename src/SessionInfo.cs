using System;
using System.Collections.Generic;
using Gameplay.Quests;

/// <summary>
/// What the session's tally shows: when it began, its quest and sectors, its mutators, deaths and
/// kills of note, and what it rewarded.
/// </summary>
public class SessionInfo
{
    private static SessionInfo _instance;

    public static SessionInfo Instance => _instance ??= new SessionInfo();

    /// <summary>
    /// Starts the record of a new session, now.
    /// </summary>
    public static void Begin()
    {
        _instance = new SessionInfo();
        StartTime = DateTime.UtcNow;
        ActiveMutators.Clear();
        totalSectorCount = 0;
        PlayerDeathCount = 0;
        RemotePlayerDeathCounts.Clear();
        UnremarkableCount = 0;
    }

    public static DateTime StartTime = DateTime.UtcNow;

    /// <summary>
    /// The mutators in force in the session.
    /// </summary>
    public static readonly List<GUIDUnion> ActiveMutators = new List<GUIDUnion>();

    public static SessionSector Sector => SessionManager.Instance.Sector;

    /// <summary>
    /// The asset of the session's quest; null without a quest.
    /// </summary>
    public static QuestAsset Quest => Sector.GetAssignedQuest()?.Asset;

    /// <summary>
    /// The sectors the session went through.
    /// </summary>
    public static int totalSectorCount;

    /// <summary>
    /// How often the local player died.
    /// </summary>
    public static int PlayerDeathCount;

    /// <summary>
    /// The deaths of the other players, by player.
    /// </summary>
    public static readonly Dictionary<string, int> RemotePlayerDeathCounts = new Dictionary<string, int>();

    /// <summary>
    /// Enemies killed that were none of the special kinds.
    /// </summary>
    public static int UnremarkableCount;

    public static int MultiPlayerDeathCount()
    {
        int total = 0;
        foreach (int deaths in RemotePlayerDeathCounts.Values)
            total += deaths;
        return total;
    }

    public readonly SessionResults results = new SessionResults();

    public int AlloysRewarded;
    public int BiomassRewarded;
}

/// <summary>
/// The choices and outcome a session's results keep.
/// </summary>
public class SessionResults
{
    private SYSALIN.Client.GameResults _gameResults;

    /// <summary>
    /// The results the session ended with: those set, else the end-of-session state's.
    /// </summary>
    public SYSALIN.Client.GameResults GameResults
    {
        get => _gameResults ?? SYSALIN.GameLoopStateMachine.GameStateMachine.Instance?.GetState<SYSALIN.GameLoopStateMachine.GameStates.GSEndSession>()?.Results;
        set => _gameResults = value;
    }

    public static implicit operator SYSALIN.Client.GameResults(SessionResults results) => results?.GameResults;

    /// <summary>
    /// The traits picked during the session.
    /// </summary>
    public readonly List<GUIDUnion> selectedTraits = new List<GUIDUnion>();
}
