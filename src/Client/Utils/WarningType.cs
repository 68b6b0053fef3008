namespace Client.Utils
{
    /// <summary>
    /// The kinds of warning the player's popup shows.
    /// </summary>
    public enum WarningType
    {
        Info,
        Warning,
        Error
    }
}
