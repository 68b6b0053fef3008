using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// Turns the references an RPC or a stream carries (view ids, item view ids) back into the
    /// objects on this machine.
    /// </summary>
    public static class LocalRPCToGlobalRefs
    {
        /// <summary>
        /// Every item view that exists; each adds itself when made and leaves when destroyed.
        /// </summary>
        public static readonly List<ItemView> ItemViews = new List<ItemView>();

        /// <summary>
        /// The component of type T on the object whose network view has the id, or null.
        /// </summary>
        public static T FindObjectWithViewID<T>(int viewId) where T : Component
        {
            PhotonView view = PhotonView.Find(viewId);
            return view != null ? view.GetComponent<T>() : null;
        }
    }
}
