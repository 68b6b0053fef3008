using System;
using System.Collections.Generic;

/// <summary>
/// A group of settings (audio, visual...): its entries, the events the settings panel listens to,
/// and the load, save and apply steps that it hands to every entry.
/// </summary>
[Serializable]
public abstract partial class SettingsBase
{
    public List<SettingFunction> Settings = new List<SettingFunction>();

    /// <summary>
    /// Raised with a setting's name when its value changed.
    /// </summary>
    public event Action<string, ISetting> SettingsUpdated;

    /// <summary>
    /// Raised with a setting's name when it is shown or hidden.
    /// </summary>
    public event Action<string, bool> SettingSetVisible;

    /// <summary>
    /// The settings that are switched off in the panel.
    /// </summary>
    public readonly HashSet<ISetting> DisabledSettings = new HashSet<ISetting>();

    public readonly HashSet<string> ActiveSettings = new HashSet<string>();

    public virtual void Initialize()
    {
        foreach (var setting in Settings)
            setting.Load();
    }

    public virtual void OnApplySettings()
    {
        foreach (var setting in Settings)
            setting.ApplySetting();
    }

    public virtual void LoadFromPlayerPrefs()
    {
    }

    public virtual void DeletePlayerPrefs()
    {
        foreach (var setting in Settings)
            setting.DeletePlayerPrefs();
    }

    public virtual void Load(SettingsModel settingsModel)
    {
        foreach (var setting in Settings)
            setting.Load(settingsModel);
    }

    public virtual void Save(SettingsModel settingsModel)
    {
        foreach (var setting in Settings)
            setting.Save(settingsModel);
    }

    public void SetAsMemento()
    {
        foreach (var setting in Settings)
            setting.SetAsMemento();
        foreach (var slider in VolumeSliders)
            slider.CreateMemento();
    }

    /// <summary>
    /// Marks the setting with this name as shown and tells the listeners.
    /// </summary>
    public void SetSettingActive(string settingName)
    {
        ActiveSettings.Add(settingName);
        SettingSetVisible?.Invoke(settingName, true);
    }

    public void SetSettingsEnabled(ISetting[] settings, bool enabled)
    {
        foreach (var setting in settings)
        {
            if (enabled)
                DisabledSettings.Remove(setting);
            else
                DisabledSettings.Add(setting);
        }
    }
}
