using System.Collections.Generic;


/// <summary>
/// The game's current settings as the render code reads them: graphics values by name.
/// </summary>
public static class GameSettingsService
{
    public static readonly ServiceSettings Settings = new ServiceSettings();

    /// <summary>
    /// The settings groups.
    /// </summary>
    public class ServiceSettings
    {
        public readonly NamedSettings GraphicsSettings = new NamedSettings(new Dictionary<string, float>
        {
            { "MinScreenPct", 100f },
            { "MaxScreenPct", 100f },
            { "KinoStreaksActive", 0f },
            { "PostProcessKinoStreaks", 0f },
        });
    }

    /// <summary>
    /// Values kept by setting name; a name never set reads 0.
    /// </summary>
    public class NamedSettings
    {
        public readonly Dictionary<string, float> Values;

        public NamedSettings(Dictionary<string, float> defaults)
        {
            Values = new Dictionary<string, float>(defaults);
        }

        public void SetSetting(string name, float value) => Values[name] = value;

        public float GetSettingToFloat(string name) => Values.TryGetValue(name, out float value) ? value : 0f;

        public int GetSettingToInt(string name) => (int)System.Math.Round(GetSettingToFloat(name), System.MidpointRounding.AwayFromZero);

        public override string ToString() => string.Join(", ", Values.Keys);
    }
}
