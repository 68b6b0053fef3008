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
        public bool IsCursorShown => _cursorVisible;

        public int ShowCursorRequestCount(IShowCursorSource source)
        {
            return s_showSources != null && s_showSources.TryGetValue(source, out int count) ? count : 0;
        }

        /// <summary>
        /// Send show or hide cursor request to mouse cursor manager.
        /// </summary>
        /// <param name="source">Where the request is come from.</param>
        /// <param name="show">True to show cursor.</param>
        public void ShowCursor(IShowCursorSource source, bool show)
        {
            s_showSources ??= new Dictionary<IShowCursorSource, int>();
            int count = ShowCursorRequestCount(source);
            if (show)
            {
                s_showSources[source] = count + 1;
            }
            else if (count > 1)
            {
                s_showSources[source] = count - 1;
            }
            else
            {
                s_showSources.Remove(source);
            }

            ReApplyCursorSetting();
        }

        /// <summary>
        /// The cursor shows while any source asks for it, or always in big picture mode.
        /// </summary>
        public void ReApplyCursorSetting()
        {
            SetCursorVisible(_steamBigPictureModeEnabled || (s_showSources != null && s_showSources.Count > 0));
        }

        public void PrintSources()
        {
            if (s_showSources == null)
                return;

            foreach (var pair in s_showSources)
            {
                Debug.Log($"Cursor shown for {pair.Key}: {pair.Value}");
            }
        }
    }
}
