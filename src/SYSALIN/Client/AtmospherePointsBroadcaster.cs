using System;
using UnityEngine;

namespace SYSALIN.Client
{
    /// <summary>
    /// Tells the atmosphere listeners that a point (a remote player's body) should be sampled again now.
    /// </summary>
    public static class AtmospherePointsBroadcaster
    {
        public static event Action<Transform> OnPointUpdate;

        public static void ManuallyInvokePointUpdate(Transform point)
        {
            OnPointUpdate?.Invoke(point);
        }
    }
}
