namespace SYSALIN.Game.SpaceObjects
{
    /// <summary>
    /// What the points of a patrol are: plain waypoints the craft flies between.
    /// </summary>
    public enum WayPointType
    {
        WayPoint
    }
}
