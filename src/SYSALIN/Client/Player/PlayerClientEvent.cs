using System;
using ExitGames.Client.Photon;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// News of the local player's own changes on this client.
    /// </summary>
    public static class PlayerClientEvent
    {
        /// <summary>
        /// Raised with the changed custom properties when the local player's properties change.
        /// </summary>
        public static event Action<Hashtable> PropertyUpdate;

        public static void RaisePropertyUpdate(Hashtable changedProps)
        {
            PropertyUpdate?.Invoke(changedProps);
        }
    }
}
