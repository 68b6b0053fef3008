namespace SYSALIN.Objects
{
    /// <summary>
    /// Where the ship's AI core item is: loose, or docked in a socket.
    /// </summary>
    public enum CarryableAiHomunculusState : byte
    {
        Undocked,
        Docked
    }
}
