using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// Reads back the object codes that <c>Serialize()</c> writes for networked objects: the id of
    /// the object's network view.
    /// </summary>
    public static class SerializedObjectExtensions
    {
        /// <summary>
        /// The object whose network view has the id the code holds; an object of that name when the
        /// code is not a view id; null when neither is found.
        /// </summary>
        public static GameObject ToGameObject(this string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }

            if (int.TryParse(code, out int viewId))
            {
                PhotonView view = PhotonView.Find(viewId);
                return view != null ? view.gameObject : null;
            }

            return GameObject.Find(code);
        }
    }
}
