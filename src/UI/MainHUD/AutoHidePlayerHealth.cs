using UnityEngine;

namespace UI.MainHUD
{
    /// <summary>
    /// Put on the local player: whether the player's health display hides itself on its own, as
    /// the "Auto Hide Player Health" setting says.
    /// </summary>
    public class AutoHidePlayerHealth : MonoBehaviour
    {
        public bool autoHideEnabled;

        public void AutoHidePlayerHealthEnabled()
        {
            autoHideEnabled = true;
        }

        public void AutoHidePlayerHealthDisabled()
        {
            autoHideEnabled = false;
        }
    }
}
