/*
 * Maps a four-step shadow option to Unity QualitySettings. Only the selected index is stored in
 * the settings model, and presets come from the device performance tier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

public class SettingShadowQuality : SettingFunction
{
    /// <summary>
    /// A new list is built on each read. The order off, low, medium, high is the index ApplySetting
    /// relies on.
    /// </summary>
    public static List<string> ShadowQualityList => new List<string> { "#settings_off", "#settings_low", "#settings_medium", "#settings_high" };

    public override void Load()
    {
        GetSetting<StringListSetting>().Set(ShadowQualityList);
    }

    public override void Load(SettingsModel settingsModel)
    {
        GetSetting<StringListSetting>().Index = settingsModel.ShadowQuality;
    }

    public override void Save(SettingsModel settingsModel)
    {
        settingsModel.ShadowQuality = GetSetting<StringListSetting>().Index;
    }

    /// <summary>
    /// Off turns the shadows off; low, medium and high render them with 1, 2 and 4 cascades.
    /// </summary>
    public override void ApplySetting()
    {
        int index = SelectedIndex();
        QualitySettings.shadows = index == 0 ? ShadowQuality.Disable : ShadowQuality.All;
        QualitySettings.shadowCascades = index == 3 ? 4 : Mathf.Max(index, 1);
    }

    public override void DeletePlayerPrefs()
    {
        base.DeletePlayerPrefs();
        StringListSetting setting = GetSetting<StringListSetting>();
        // Re-seats the current index without broadcasting, then records this state as the memento.
        setting.SetWithoutBroadcast(setting.Index);
        SetAsMemento();
    }

    public int SelectedIndex()
    {
        return GetSetting<StringListSetting>().Index;
    }

    public override void SetPreset(int index)
    {
        DevicePerformanceTier devicePerformanceTier = DevicePerformance.cache.GetDevicePerformanceTier();
        // GameSettings.GetShadowCascades turns the tier's shadow quality into a position in
        // ShadowQualityList.
        GetSetting<StringListSetting>().Index = GameSettings.GetShadowCascades(devicePerformanceTier.ShadowQuality);
    }
}
