namespace SYSALIN.Client.Ship.Hull
{
    /// <summary>
    /// Values are implicit, so inserting an entry in the middle shifts every value after it.
    /// </summary>
    public enum LightEvent
    {
        AlarmCycleOff,
        AlarmCycleOn,
        AlarmEnded,
        AlarmStarted,
        PowerOff,
        PowerOn,
        ImpulseEnter,
        ImpulseExit,
        HullDamage,
        SilentMode,
        ImpulseCharge,
        PowerFailure,
        None,
    }
}
