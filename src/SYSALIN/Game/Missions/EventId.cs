namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The game events missions listen to.
    /// </summary>
    public enum EventId
    {
        OnSectorObjectAdded,
        OnSectorObjectRemoved,
        OnSpaceCraftAggressive,
        OnJumped,
        OnMissionAction,
    }
}
