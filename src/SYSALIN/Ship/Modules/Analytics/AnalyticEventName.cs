namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// What a movement analytics event records: how the ship left a place or ended a trip.
    /// </summary>
    public enum AnalyticEventName
    {
        None,
        Void_Jump_Leave,
        Impulse_Jump_Leave,
        Autopilot_End
    }
}
