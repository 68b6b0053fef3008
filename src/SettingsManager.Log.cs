using System;
using UnityEngine;

public partial class SettingsManager
{
    /// <summary>
    /// Logs an exception caught while handling a settings or menu action.
    /// </summary>
    public static void LogError(Exception e)
    {
        Debug.LogException(e);
    }
}
