/// <summary>
/// QuestTypeManager's loading of a preserved quest, and hiding the missions the players need not
/// see again.
/// </summary>
public abstract partial class QuestTypeManager
{
    /// <summary>
    /// The preserved progress last loaded; null before any.
    /// </summary>
    public PreservedQuest LoadedProgress { get; private set; }

    public virtual void LoadPreservedData(PreservedQuest progress)
    {
        LoadedProgress = progress;
    }

    /// <summary>
    /// Hides the mission unless it is already done; <paramref name="sectorIndex"/> is the sector it
    /// stands in.
    /// </summary>
    public void TryHideMission(SectionMission mission, int sectorIndex)
    {
        if (mission == null || mission.Status == MissionStatus.Completed)
            return;

        mission.Hidden = true;
    }
}
