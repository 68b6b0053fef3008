namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// What the player's scanning module asks to see of an object; RadarPosition is its position
    /// on the radar.
    /// </summary>
    public enum PlayerDesiredFlags
    {
        None,
        RadarPosition
    }
}
