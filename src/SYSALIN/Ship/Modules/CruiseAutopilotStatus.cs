namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Who flies the ship: the pilot by hand, the cruise control holding speed, or the autopilot.
    /// </summary>
    public enum CruiseAutopilotStatus
    {
        Manual,
        Cruise,
        Autopilot
    }
}
