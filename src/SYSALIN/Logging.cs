using Photon.Pun;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// Log lines about the network.
    /// </summary>
    public static class Logging
    {
        /// <summary>
        /// Logs an RPC as it arrives, with its sender.
        /// </summary>
        public static void LogRPC(string what, PhotonMessageInfo info)
        {
            Debug.Log($"[RPC] {what} (from {info.Sender})");
        }
    }
}
