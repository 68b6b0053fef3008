using Photon.Pun;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Helpers for networked ship objects.
    /// </summary>
    public static class ShipPhotonObject
    {
        /// <summary>
        /// Removes a scene object's view on this client only, without telling the others.
        /// </summary>
        public static void LocalDestroyPhotonViewScene(PhotonView view)
        {
            if (view == null)
                return;

            Object.Destroy(view.gameObject);
        }
    }
}
