using System.Collections.Generic;

/// <summary>
/// The player's settings by key, as the menus read them.
/// </summary>
public static class PlayerSettingsManager
{
    private static readonly Dictionary<string, object> settings = new Dictionary<string, object>();

    public static void Register(string key, object setting) => settings[key] = setting;

    /// <summary>
    /// The setting under the key; null when there is none.
    /// </summary>
    public static object GetSettingFromKey(string key) => settings.TryGetValue(key, out object setting) ? setting : null;

    /// <summary>
    /// The current value of the setting under the key; the type's default when it is missing or of
    /// another type.
    /// </summary>
    public static T GetSettingValueFromKey<T>(string key)
    {
        return GetSettingFromKey(key) is ActualToggleSetting toggle && toggle.GetCurrentSettingValue() is T value ? value : default;
    }
}

/// <summary>
/// An on/off player setting.
/// </summary>
public class ActualToggleSetting
{
    public bool Value;

    public object GetCurrentSettingValue() => Value;
}
