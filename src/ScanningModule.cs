using System;
using System.Collections.Generic;

/// <summary>
/// A ship module that scans its surroundings and pings what it finds.
/// </summary>
public class ScanningModule : SpaceshipModule
{
    /// <summary>
    /// Raised with everything one scan found.
    /// </summary>
    public event Action<PingData[]> PingActivated;

    public PingData[] LastPings { get; private set; } = new PingData[0];

    public void Ping(IEnumerable<PingData> found)
    {
        LastPings = new List<PingData>(found).ToArray();
        PingActivated?.Invoke(LastPings);
    }
}
