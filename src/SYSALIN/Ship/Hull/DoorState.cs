namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// Whether a door stands open or closed; Open and Closed keep the order of the door events'
    /// modes, which are compared with them by value.
    /// </summary>
    public enum DoorState
    {
        Open,
        Closed
    }
}
