namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Prepares objective values for log lines.
    /// </summary>
    public static class ObjectiveLogging
    {
        /// <summary>
        /// The name as it goes into a log: trimmed, "&lt;none&gt;" when empty, and quoted when
        /// asked.
        /// </summary>
        public static string PrepareArtifacts(string name, bool quoted)
        {
            string value = string.IsNullOrWhiteSpace(name) ? "<none>" : name.Trim();
            return quoted ? $"\"{value}\"" : value;
        }
    }
}
