using UnityEngine;

/// <summary>
/// Text values the game remembers between runs, by key.
/// </summary>
public static class ApplicationMemory
{
    private const string Prefix = "ApplicationMemory.";

    /// <summary>
    /// The value under the key; a value kept under the bare key by an older build moves to the
    /// current one; the default when there is none.
    /// </summary>
    public static string GetOrMigrateKeyAndValue(string key, string defaultValue)
    {
        if (PlayerPrefs.HasKey(Prefix + key))
            return PlayerPrefs.GetString(Prefix + key, defaultValue);

        if (PlayerPrefs.HasKey(key))
        {
            string old = PlayerPrefs.GetString(key, defaultValue);
            SetKeyAndValue(key, old);
            PlayerPrefs.DeleteKey(key);
            return old;
        }

        return defaultValue;
    }

    public static void SetKeyAndValue(string key, string value)
    {
        PlayerPrefs.SetString(Prefix + key, value);
        PlayerPrefs.Save();
    }
}
