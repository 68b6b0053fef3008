using System;
using UnityEngine;

/// <summary>
/// The kinds of value a preference holds.
/// </summary>
public enum PrefType
{
    Bool,
    Int,
    Float,
    String,
}

/// <summary>
/// One saved preference; disposing it saves the preferences.
/// </summary>
public interface IPrefEntry : IDisposable
{
    bool GetBool();
    void SetBool(bool value);
}

/// <summary>
/// Saved preferences by category and key, kept in PlayerPrefs.
/// </summary>
public static class PrefRepo
{
    public static IPrefEntry GetEntry(string category, string key, PrefType type)
    {
        return new PlayerPrefsEntry(category + "." + key, type);
    }

    private sealed class PlayerPrefsEntry : IPrefEntry
    {
        private readonly string _key;
        private readonly PrefType _type;

        public PlayerPrefsEntry(string key, PrefType type)
        {
            _key = key;
            _type = type;
        }

        public bool GetBool() => PlayerPrefs.GetInt(_key, 0) != 0;

        public void SetBool(bool value) => PlayerPrefs.SetInt(_key, value ? 1 : 0);

        public void Dispose() => PlayerPrefs.Save();
    }
}
