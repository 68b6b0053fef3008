using UnityEngine;

/// <summary>
/// Writes the player's kept preferences to storage at once.
/// </summary>
public static class Save
{
    public static void PlayerPreferences()
    {
        CGPlayerPrefs.User.Persistent.Store();
        PlayerPrefs.Save();
    }
}
