/// <summary>
/// The quest progress shown in the UI.
/// </summary>
public static class QuestUIHandler
{
    /// <summary>
    /// Whether the quest progress is being updated on screen; cleared on a platform disconnect.
    /// </summary>
    public static bool updateProgress;
}
