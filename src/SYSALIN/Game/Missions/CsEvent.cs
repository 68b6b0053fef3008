namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The ship and sector events missions listen to.
    /// </summary>
    public enum CsEvent
    {
        SectorObjectMoving,
        OnDangerState,
    }
}
