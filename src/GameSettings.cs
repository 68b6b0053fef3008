using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// All of the player's settings: the settings groups, applied, compared with their memento, reset
/// and copied as one. SettingsManager owns the instance in use.
/// </summary>
[Serializable]
public partial class GameSettings
{
    public List<SettingsBase> Groups = new List<SettingsBase>();

    /// <summary>
    /// The settings groups' contents (their settings with names, choices and defaults) as
    /// shipped: src/UI/Settings/Resources/GameSettings.json, a Resources text asset.
    /// </summary>
    public const string DEFAULTS_PATH = "GameSettings";

    /// <summary>
    /// New settings hold the groups of the shipped defaults, and the groups these lack empty, so
    /// that a saved file loads into every group.
    /// </summary>
    public GameSettings()
    {
        var defaults = Resources.Load<TextAsset>(DEFAULTS_PATH);
        if (defaults != null)
            JsonConvert.PopulateObject(defaults.text, this, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto });
        _ = new SettingsBase[] { Audio, Gameplay, Visual, Graphics, DisplaySettings, Controls, KeyBinds };
    }

    private GameSettings(List<SettingsBase> groups)
    {
        Groups = groups;
    }

    /// <summary>
    /// The settings in use, once SettingsManager has loaded them; null before.
    /// </summary>
    public static GameSettings get => SettingsManager.IsRunning ? SettingsManager.CurrentSettings : null;

    /// <summary>
    /// True when any setting differs from the value kept at the last memento.
    /// </summary>
    public bool HasChanges => AllSettings().Any(setting => setting.HasChanges());

    /// <summary>
    /// Raised after settings were applied, so whatever reads them can read them again.
    /// </summary>
    public static event Action SettingsChanged;

    public static void SaveSettingsToFile() => SettingsManager.Save();

    /// <summary>
    /// Applies every group and keeps the applied values as the memento.
    /// </summary>
    public void ApplyAllSettings()
    {
        foreach (var group in Groups)
            group.OnApplySettings();
        foreach (var group in Groups)
            group.SetAsMemento();
        SettingsChanged?.Invoke();
    }

    public void Apply() => ApplyAllSettings();

    public void ResetToDefault()
    {
        foreach (var group in Groups)
            group.DeletePlayerPrefs();
    }

    /// <summary>
    /// Puts every setting and its memento back to its default value (the settings screen's
    /// restore), so the rows read the default as the saved value.
    /// </summary>
    public void Reset()
    {
        foreach (var setting in AllSettings())
        {
            setting.ResetToDefault();
            setting.CreateMemento();
        }
    }

    /// <summary>
    /// A copy holding the same groups, for the settings panel to edit and apply or drop.
    /// </summary>
    public GameSettings Clone()
    {
        return new GameSettings(new List<SettingsBase>(Groups));
    }

    private IEnumerable<ISetting> AllSettings()
    {
        return Groups.SelectMany(group => group.Settings).SelectMany(function => function.settings)
            .Concat(Groups.OfType<VolumeSettings>().SelectMany(audio => audio.VolumeSliders));
    }
}
