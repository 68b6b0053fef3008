using UnityEngine;

namespace UI.Settings
{
    /// <summary>
    /// Graphics switches the settings panel makes: while a UI canvas is up the cursor is shown
    /// and free.
    /// </summary>
    public static class GraphicsSettings
    {
        public static bool UICanvasMode { get; private set; }

        public static void SetUICanvasMode()
        {
            UICanvasMode = true;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
