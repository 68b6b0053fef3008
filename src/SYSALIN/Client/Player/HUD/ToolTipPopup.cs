using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    /// The one tooltip popup of the HUD; screens hide it when the view changes under it.
    /// </summary>
    public class ToolTipPopup : MonoBehaviour
    {
        [SerializeField]
        public GameObject popupRoot;

        public static ToolTipPopup Instance => MonoSingleton<ToolTipPopup>.Instance;

        /// <summary>
        /// Hides the popup; immediate skips its fade, which this popup doesn't have.
        /// </summary>
        public void Hide(bool immediate = false)
        {
            if (popupRoot != null)
            {
                popupRoot.SetActive(false);
            }
        }
    }
}
