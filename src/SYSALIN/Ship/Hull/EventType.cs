namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The events the objects of a ship's hull raise for the ship's listeners.
    /// </summary>
    public enum EventType
    {
        /// <summary>
        /// A clone stepped out of a clone tube.
        /// </summary>
        CloneExitEvent
    }
}
