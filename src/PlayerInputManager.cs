using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's input as the game's screens ask for it: the cursor shows while any source asks
/// for it.
/// </summary>
public partial class PlayerInputManager
{
    private static readonly HashSet<string> s_cursorSources = new HashSet<string>();

    /// <summary>
    /// Adds (show) or withdraws <paramref name="sourceId"/>'s request for the cursor; the cursor
    /// shows and is free while any request stands, and is hidden and locked otherwise.
    /// </summary>
    public static void ToggleCursor(bool show, string sourceId)
    {
        if (show)
        {
            s_cursorSources.Add(sourceId);
        }
        else
        {
            s_cursorSources.Remove(sourceId);
        }

        bool visible = s_cursorSources.Count > 0;
        Cursor.visible = visible;
        Cursor.lockState = visible ? CursorLockMode.None : CursorLockMode.Locked;
    }
}
