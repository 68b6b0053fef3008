using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's changelog: the build's version as a number, which the player prefs compare with
/// the versions the player has already seen.
/// </summary>
public static class Changelog
{
    /// <summary>
    /// Application.version's major and minor parts as a number ("1.4.2" gives 1.4); 0 when the
    /// version has no number.
    /// </summary>
    public static float rawVersion => Parse(Application.version);

    public static float Parse(string version)
    {
        if (string.IsNullOrEmpty(version))
            return 0f;

        string[] parts = version.Split('.');
        string majorMinor = parts.Length > 1 ? parts[0] + "." + parts[1] : parts[0];
        return float.TryParse(majorMinor, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0f;
    }
}
