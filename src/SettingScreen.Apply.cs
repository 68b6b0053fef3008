using System.Collections;
using UnityEngine;

public partial class SettingScreen
{
    /// <summary>
    /// The values kept by the last SetAsMemento, as a screen entry of their own; null while the
    /// entry has no settings.
    /// </summary>
    public SettingFunction GetMemento()
    {
        if (settings.Count == 0)
            return null;

        var memento = new SettingScreen
        {
            _resolutionsAndRefreshRates = _resolutionsAndRefreshRates,
            _settingsBase = _settingsBase,
        };
        foreach (ISetting setting in settings)
            memento.settings.Add(MementoCopy(setting));
        return memento;
    }

    private static ISetting MementoCopy(ISetting setting)
    {
        switch (setting)
        {
            case StringListSetting list:
                return new StringListSetting
                {
                    choices = list.choices,
                    DefaultIndex = list.DefaultIndex,
                    defaultValue = list.defaultValue,
                    mementoValue = list.mementoValue,
                    currentValue = list.mementoValue,
                };
            case IntSetting number:
                return new IntSetting(number.defaultValue, number.min, number.max, number._useDefaultValue)
                {
                    mementoValue = number.mementoValue,
                    currentValue = number.mementoValue,
                };
            default:
                return setting;
        }
    }

    /// <summary>
    /// Applies the loaded values when any differs from the memento, marking the entry dirty;
    /// false when there was nothing to apply.
    /// </summary>
    public bool TryApplySetting()
    {
        if (!settings.Exists(setting => setting.HasChanges()))
            return false;

        _isDirty = true;
        ApplySetting();
        return true;
    }

    /// <summary>
    /// Puts the chosen screen mode, resolution, refresh rate and frame limit on the screen, a
    /// frame after the lists were rebuilt.
    /// </summary>
    public IEnumerator ChangeResolution()
    {
        yield return null;

        Screen.fullScreenMode = CurrentFullScreenMode;
        SetResolution();

        QualitySettings.vSyncCount = VSync.Index == VSYNC_OPTION_VSYNC ? 1 : 0;
        Application.targetFrameRate = VSync.Index == VSYNC_OPTION_FIXED_LIMIT ? TargetFramerate.Index : -1;
    }

    private Coroutine StartCoroutine(IEnumerator routine) => CoroutineHelper.Current.RunCoroutine(routine);
}
