using System.Collections.Generic;

namespace UI.Ping
{
    /// <summary>
    /// The markers the HUD shows on its map: the ping markers on screen.
    /// </summary>
    public class MarkerMapDisplay
    {
        public readonly List<PingVE> PingEntries = new List<PingVE>();
    }
}
