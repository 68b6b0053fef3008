/// <summary>
/// The tribe's session: how long its mission may run.
/// </summary>
public partial class TribeSessionManager
{
    private static TribeSessionManager _instance;

    public static TribeSessionManager Instance => _instance ??= new TribeSessionManager();

    /// <summary>
    /// The mission's time limit in seconds.
    /// </summary>
    public int MissionSeconds;

    /// <summary>
    /// The mission's time limit in seconds when the mission allows a long run; otherwise 0.
    /// </summary>
    public int LongMissionSeconds;

    public bool MissionAllowsLong;

    public int TotalMissionSecondsIfMissionAllowsLong => MissionAllowsLong ? MissionSeconds + LongMissionSeconds : MissionSeconds;
}
