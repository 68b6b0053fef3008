namespace SYSALIN.Client.Player.Input
{
    /// <summary>
    /// The debug commands a key can be bound to; None for an unbound key.
    /// </summary>
    public enum CommandType
    {
        None,
        SetTimeOfDay
    }
}
