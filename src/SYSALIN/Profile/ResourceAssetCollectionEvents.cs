namespace SYSALIN.Profile
{
    /// <summary>
    /// Kinds of change that a profile collection reports through CollectionEvents.Notification.
    /// </summary>
    public enum ResourceAssetCollectionEvents
    {
        ItemAssigned,
        ItemRemoved,
        LoadoutItemUpdated,
    }
}
