using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.SceneManagement;
using EventType = UnityEngine.EventType;

namespace SYSALIN.Input
{
    /// <summary>
    /// Cursor manager.
    /// Collect show cursors request and hide cursors request in this script.
    /// Cursor visibility count is only controlled in this script.
    /// </summary>
    public class CursorVisibilityControl
    {
        /// <summary>
        /// Static, so the cursor state is shared by all instances.
        /// </summary>
        public static bool _cursorVisible;
        public static bool _steamBigPictureModeEnabled;

        public Dictionary<IShowCursorSource, int> s_showSources;

        /// <summary>
        /// Do not set UnityEngine.Cursor.visible directly.
        /// Use this function to display the cursor instead.
        /// </summary>
        /// <param name="show"></param>
        public static void SetCursorVisible(bool show)
        {
            if (show)
            {
                // The cursor is unlocked in both branches; only its visibility changes.
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                _cursorVisible = true;
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = false;
                _cursorVisible = false;
            }
        }
        public static void SetBigPictureMode(bool enabled)
        {
            _steamBigPictureModeEnabled = enabled;
            // Enabling the mode forces the cursor visible; disabling it leaves the cursor as it
            // is.
            if (_steamBigPictureModeEnabled)
                SetCursorVisible(true);
        }
        public bool IsCursorShown { get; }

        public int ShowCursorRequestCount(IShowCursorSource source)
        {
            // Returns zero for every source.
            return 0;
        }

        /// <summary>
        /// Send show or hide cursor request to mouse cursor manager.
        /// </summary>
        /// <param name="source">Where the request is come from.</param>
        /// <param name="show">True to show cursor.</param>
        public void ShowCursor(IShowCursorSource source, bool show)
        {
        }

        public void ReApplyCursorSetting()
        {
        }

        public void PrintSources()
        {
        }
    }
}
