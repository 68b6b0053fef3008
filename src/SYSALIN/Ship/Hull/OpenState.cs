namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The state a door is asked to take.
    /// </summary>
    public enum OpenState
    {
        OPEN,
        CLOSED
    }
}
