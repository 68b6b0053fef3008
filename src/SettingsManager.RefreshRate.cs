using UnityEngine;

public partial class SettingsManager
{
    /// <summary>
    /// Applies the vertical sync count: 0 runs unsynced, 1 every refresh, 2 every second refresh.
    /// </summary>
    public static void ChangeRefreshRate(int vSyncCount)
    {
        QualitySettings.vSyncCount = vSyncCount;
    }
}
