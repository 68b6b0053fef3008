using UnityEngine;

namespace ElsatroLib
{
    /// <summary>
    /// Player prefs helpers: reads with a fallback and deletes that also save at once.
    /// </summary>
    public static class PlayerPrefsExt
    {
        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key, defaultValue) : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        }
    }
}
