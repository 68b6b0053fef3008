/// <summary>
/// The game's small shared enumerations.
/// </summary>
public static class Enums
{
    /// <summary>
    /// None is listed first, so it has the value 0 and is the default of an unset field.
    /// </summary>
    public enum CgModalIconType
    {
        None,
        Check,
        Warning,
        Error,
    }

    public enum PortraitId
    {
        None,
        Captain,
        Computer,
    }

    public enum VoicedClipId
    {
        None,
    }

    public enum CarryableProgressType
    {
        None,
        TimeRemaining,
    }

    /// <summary>
    /// There is no None member here: Drop, listed first, is 0 and is the default.
    /// </summary>
    public enum CarryableEjectMethod
    {
        Drop,
        Throw,
        JumpIntoSocket,
    }
}
