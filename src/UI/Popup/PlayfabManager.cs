using UI.Popup;
using UnityEngine;

namespace PLAYFAB
{
    /// <summary>
    /// The player's group on the backend. Offline, joining a group records it as the local
    /// player's group.
    /// </summary>
    public static class PlayfabManager
    {
        /// <summary>
        /// Joins the group whose code is typed in the join-code popup (read before the popup
        /// clears its field).
        /// </summary>
        public static void JoinGroup()
        {
            var popup = Object.FindObjectOfType<EnterJoinCodePopup>(true);
            var code = popup != null ? popup._codeField?.value : null;
            if (string.IsNullOrEmpty(code))
            {
                Debug.LogWarning("No join code to join a group with.");
                return;
            }

            GroupID.Group = new GroupID.JoinGroup(code.Trim());
        }
    }
}
