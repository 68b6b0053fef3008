using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN
{
    public static partial class CGExtensions
    {
        /// <summary>
        /// Photon helpers for networked objects spawned by the game's own code.
        /// </summary>
        public static class PhotonUtils
        {
            /// <summary>
            /// Views whose RPCs are checked, with whether RPCs from players other than the owner are accepted.
            /// </summary>
            public static readonly Dictionary<PhotonView, bool> RpcValidatedViews = new Dictionary<PhotonView, bool>();

            /// <summary>
            /// Sets up RPC checking for every view on a spawned object and its children.
            /// </summary>
            public static void InitRpcValidator(GameObject instance, bool allowOthers)
            {
                if (instance == null)
                {
                    return;
                }

                foreach (var view in instance.GetComponentsInChildren<PhotonView>(true))
                {
                    RpcValidatedViews[view] = allowOthers;
                }
            }
        }
    }
}
