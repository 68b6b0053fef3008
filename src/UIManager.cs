using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Messages shown to the player over the HUD.
/// </summary>
public partial class UIManager
{
    /// <summary>
    /// The warnings shown, oldest first.
    /// </summary>
    public static readonly List<string> WarningMessages = new List<string>();

    /// <summary>
    /// Shows the warning with this localisation key.
    /// </summary>
    public static void ShowWarningMessage(string key)
    {
        WarningMessages.Add(key);
        Debug.LogWarning("[UI] " + key);
    }
}
