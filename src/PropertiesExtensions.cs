namespace SYSALIN.Network
{
    /// <summary>
    /// Keys under which the client keeps its network identity on this machine.
    /// </summary>
    public static class PropertiesExtensions
    {
        /// <summary>
        /// The PlayerPrefs key of the id of the station this client is in.
        /// </summary>
        public const string StationPlayerPrefIdKey = "StationPlayerPrefId";
    }
}
