using SYSALIN.Input;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The pages of this client's helm screen: whether its input page takes the pilot's input,
    /// and the mouse cursor the page leaves locked or free.
    /// </summary>
    public class ScreenGridPageManager
    {
        /// <summary>
        /// The screen of this client.
        /// </summary>
        public static ScreenGridPageManager LocalScreenInstance { get; } = new ScreenGridPageManager();

        /// <summary>
        /// True while the input page takes the pilot's input.
        /// </summary>
        public bool InputPageActive;

        /// <summary>
        /// Locks the cursor while the input page is active, and frees it otherwise.
        /// </summary>
        public static void UpdateCursorLockSate()
        {
            Cursor.lockState = LocalScreenInstance.InputPageActive ? CursorLockMode.Locked : CursorLockMode.None;
        }

        public void UnlockMouseCursor()
        {
            CursorVisibilityControl.SetCursorVisible(true);
        }
    }
}
