namespace Gameplay.Hub
{
    /// <summary>
    /// The kind of a quest objective; None for one with no particular kind.
    /// </summary>
    public enum QuestObjectiveTypeID
    {
        None,
        CameraQuestObjective
    }
}
