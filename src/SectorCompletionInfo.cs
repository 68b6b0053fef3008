/// <summary>
/// Bit values 1, 2 and 4 keep each status on its own bit. The tally's statuses follow as plain
/// values (nothing combines them); FAILED and COMPLETED are Failed and Completed.
/// </summary>
public enum SectorCompletionStatus : byte
{
    NothingToDo = 0b1,
    Failed = 0b10,
    Completed = 0b100,
    UNDISCOVERED = 8,
    FAILED = Failed,
    IGNORED = 9,
    DEFEATED = 10,
    ALIEN = 11,
    MULTI = 12,
    COMPLETED = Completed,
    COUNTED = 13,
    UNCOMPLETED = 14
}

/// <summary>
/// How a sector ended and at what difficulty.
/// </summary>
public class SectorCompletionInfo
{
    public SectorCompletionStatus CompletionStatus;
    public DifficultyModifier SectorDifficultyModifier;

    /// <summary>
    /// What the sector asked for: completing its objective or defeating enemies.
    /// </summary>
    public MissionCompletionType MissionCompletionType;

    /// <summary>
    /// Seconds the players spent in the sector.
    /// </summary>
    public float TimeInSector;

    /// <summary>
    /// The status as the tally reads it.
    /// </summary>
    public SectorCompletionStatus CachedCompletionStatus => CompletionStatus;
}

/// <summary>
/// What completes a mission: its objective, or defeating all enemies or all instigators.
/// </summary>
public enum MissionCompletionType
{
    Completion,
    DefeatAllEnemies,
    DefeatAllInstigators
}
