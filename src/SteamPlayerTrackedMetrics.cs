using SYSALIN.Profile;
using System.Collections.Generic;
using Steamworks;
using System.Runtime.CompilerServices;

/// <summary>
/// Provides functionality to sync player metrics with Steam.
/// </summary>
public class SteamPlayerTrackedMetrics : ChainOfResponsibility<IPlayerTrackedMetrics>, IPlayerTrackedMetrics {
    public  Dictionary<GUIDUnion, int> TrackedMetricProgress { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SubmitProgress(GUIDUnion id, int progress) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetProgress(GUIDUnion id) => 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save() { }

    /// <summary>
    /// Resets all tracked metric data.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset() { }
}
