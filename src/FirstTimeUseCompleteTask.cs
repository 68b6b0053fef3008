/// <summary>
/// The first-time-use task: its event is dispatched with the kind of first use a player completed.
/// </summary>
public class FirstTimeUseCompleteTask
{
    /// <summary>
    /// The event id the completed first uses are dispatched under.
    /// </summary>
    public const string Id = "FirstTimeUseCompleteTask";
}

/// <summary>
/// The kinds of first use a player completes.
/// </summary>
public enum FirstTimeUseTaskCompleteType
{
    TurretEnter,
    TurretExit,
    FireTurret,
}
