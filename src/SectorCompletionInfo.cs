/// <summary>
/// Bit values 1, 2 and 4 keep each status on its own bit.
/// </summary>
public enum SectorCompletionStatus : byte
{
    NothingToDo = 0b1,
    Failed = 0b10,
    Completed = 0b100
}

/// <summary>
/// How a sector ended and at what difficulty.
/// </summary>
public class SectorCompletionInfo
{
    public SectorCompletionStatus CompletionStatus;
    public DifficultyModifier SectorDifficultyModifier;
}
