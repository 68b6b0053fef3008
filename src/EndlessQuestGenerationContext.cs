using System.Runtime.CompilerServices;

/// <summary>
/// Context data for generating an endless quest.
/// </summary>
public struct EndlessQuestGenerationContext {
    /// <summary>
    /// Whether the player completed any main objectives in the last quest.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool CompletedAnyMainObjectives() { return true; }
}
