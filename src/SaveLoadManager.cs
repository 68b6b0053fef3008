using UnityEngine;

/// <summary>
/// Keeps the values the game saves between runs (through the player prefs).
/// </summary>
public class SaveLoadManager
{
    public static readonly SaveLoadManager cache = new SaveLoadManager();

    public void SetFloat(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
    }

    public float GetFloat(string key, float defaultValue = 0f)
    {
        return PlayerPrefs.GetFloat(key, defaultValue);
    }
}
