namespace UI.Ping
{
    /// <summary>
    /// The body of a ping log entry: which item was pinged (by name) and with which of its pings.
    /// </summary>
    public class PingLoggerData
    {
        public string Item;
        public int PingDefinitionIndex;

        public PingLoggerData(PingableItem item, int pingDefinitionIndex)
        {
            Item = item == null ? null : item.name;
            PingDefinitionIndex = pingDefinitionIndex;
        }
    }
}
