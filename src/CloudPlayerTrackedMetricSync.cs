/*
 * Plugs into a chain of responsibility as an IPlayerTrackedMetrics link whose members never
 * consult the chain: the progress table is null, any id reads as zero progress, and submitting,
 * saving and resetting have no effect.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Profile;
using Opsive.UltimateCharacterController.Objects.CharacterAssist;
using PlayFab.ClientModels;
using UnityEngine;

public class CloudPlayerTrackedMetricSync : ChainOfResponsibility<IPlayerTrackedMetrics>, IPlayerTrackedMetrics {
    public Dictionary<GUIDUnion, int> TrackedMetricProgress { [MethodImpl(MethodImplOptions.NoInlining)] get { return null; } }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Reset() { }
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SubmitProgress(GUIDUnion id, int progress) { }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetProgress(GUIDUnion id) => 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Save() { }
}
