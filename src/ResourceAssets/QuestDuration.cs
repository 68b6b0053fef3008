namespace ResourceAssets
{
    /// <summary>
    /// How long a quest runs: a set number of missions, or on until the crew stops.
    /// </summary>
    public enum QuestDuration
    {
        Short = 0,
        Long,
        Endless,
    }
}
