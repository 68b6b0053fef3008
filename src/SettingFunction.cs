using System;
using System.Collections.Generic;

/// <summary>
/// One settings entry of a settings group (screen mode, SSAO, texture quality...): it owns the
/// settings it shows, in the order its subclass indexes them, loads and saves them to the
/// SettingsModel and applies them to the game.
/// </summary>
[Serializable]
public abstract class SettingFunction
{
    public List<ISetting> settings = new List<ISetting>();

    /// <summary>
    /// Set while the values differ from the last memento.
    /// </summary>
    public bool _isDirty;

    /// <summary>
    /// The setting at index, as the type the subclass knows it to be; null when it is another
    /// type or missing.
    /// </summary>
    public T GetSetting<T>(int index = 0) where T : class, ISetting
    {
        return index >= 0 && index < settings.Count ? settings[index] as T : null;
    }

    public abstract void Load();

    public abstract void Load(SettingsModel settingsModel);

    public abstract void Save(SettingsModel settingsModel);

    public abstract void ApplySetting();

    /// <summary>
    /// Puts every setting back to its default; subclasses then store their values without
    /// broadcasting.
    /// </summary>
    public virtual void DeletePlayerPrefs()
    {
        foreach (var setting in settings)
            setting.ResetToDefault();
    }

    public abstract void SetPreset(int index);

    /// <summary>
    /// Keeps the current values as the ones to revert to, and marks the entry clean.
    /// </summary>
    public void SetAsMemento()
    {
        foreach (var setting in settings)
            setting.CreateMemento();
        _isDirty = false;
    }
}
