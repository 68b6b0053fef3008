namespace UI.Ping
{
    /// <summary>
    /// The kinds of entries the game's own log service records.
    /// </summary>
    public enum LogType
    {
        Ping,

        /// <summary>
        /// What the spawning of scenario content reports.
        /// </summary>
        SpawnManager
    }
}
