using System;
using System.Collections;
using UnityEngine;

public partial class SyncChargeStateObserver
{
    /// <summary>
    /// Waits the given seconds, then runs onDone if stillInState still holds.
    /// </summary>
    public IEnumerator waitFor(float seconds, Func<bool> stillInState, Action onDone)
    {
        yield return new WaitForSeconds(seconds);
        if (stillInState())
            onDone();
    }
}
