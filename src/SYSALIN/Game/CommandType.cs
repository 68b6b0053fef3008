namespace SYSALIN.Game
{
    /// <summary>
    /// The debug commands a key can be bound to, named as a DebugCommand's command string;
    /// None for an unbound key or an unknown name.
    /// </summary>
    public enum CommandType
    {
        None,
        SetTimeOfDay
    }
}
