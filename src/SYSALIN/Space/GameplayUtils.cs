using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Small questions the gameplay code asks about objects on the network.
    /// </summary>
    public static class GameplayUtils
    {
        /// <summary>
        /// Whether this client runs the object's own simulation: it owns the object's view, or the
        /// object has no view at all.
        /// </summary>
        public static bool IsPredictedLocal(Component component)
        {
            if (component == null)
            {
                return false;
            }

            PhotonView view = component.GetComponent<PhotonView>();
            return view == null || view.IsMine;
        }
    }
}
