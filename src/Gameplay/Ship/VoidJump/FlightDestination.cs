namespace SYSALIN.Space
{
    /// <summary>
    /// Where a flight or jump is headed.
    /// </summary>
    public abstract class FlightDestination
    {
    }
}
