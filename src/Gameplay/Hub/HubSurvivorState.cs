namespace Gameplay.Hub
{
    /// <summary>
    /// Where a crew's survivor run of a quest stands, as the hub keeps it.
    /// </summary>
    public enum HubSurvivorState
    {
        None,
        QuestPending
    }
}
