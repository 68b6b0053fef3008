using RSG;

/// <summary>
/// The local user's progression: their faction, exploration rank and progress data.
/// </summary>
public static class UserProgressionService
{
    public static int CurrentActiveFaction;

    public static int CurrentExplorationRank;

    public static readonly ProgressData Progress = new ProgressData();

    /// <summary>
    /// The progress data, resolved at once from what is kept on this machine.
    /// </summary>
    public static IPromise<ProgressData> RequestProgressData()
    {
        return Promise<ProgressData>.Resolved(Progress);
    }

    /// <summary>
    /// Fetches the progress data again; here it is what this machine keeps, resolved at once.
    /// </summary>
    public static IPromise<ProgressData> UpdateProgressData()
    {
        return RequestProgressData();
    }
}

/// <summary>
/// The user's progress: faction and rank.
/// </summary>
public class ProgressData
{
    public int Faction => UserProgressionService.CurrentActiveFaction;
    public int ExplorationRank => UserProgressionService.CurrentExplorationRank;
}
