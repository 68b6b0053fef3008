/*
 * A four-step volumetric rendering option, stored as an index. Applying it hands off to
 * ApplyVolumetricQuality, and presets come from the tier's volumetric settings.
 */
using System.Collections.Generic;
using UnityEngine.Rendering.HighDefinition;

public partial class SettingVolumetric : SettingFunction
{
    /// <summary>
    /// A new list is built on each read, in the order off, low, medium, high.
    /// </summary>
    public static List<string> VolumetricOptionList => new List<string> { "#settings_off", "#settings_low", "#settings_medium", "#settings_high" };

    public override void Load()
    {
        GetSetting<StringListSetting>().Set(VolumetricOptionList);
    }

    public override void Load(SettingsModel settingsModel)
    {
        GetSetting<StringListSetting>().Index = settingsModel.VolumetricRendering;
    }

    public override void Save(SettingsModel settingsModel)
    {
        settingsModel.VolumetricRendering = GetSetting<StringListSetting>().Index;
    }

    public override void ApplySetting()
    {
        ApplyVolumetricQuality();
    }

    public override void DeletePlayerPrefs()
    {
        base.DeletePlayerPrefs();
        StringListSetting setting = GetSetting<StringListSetting>();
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
        // GameSettings turns the tier's volumetric quality into a position in
        // VolumetricOptionList.
        GetSetting<StringListSetting>().Index = GameSettings.GetVolumetricQuality(devicePerformanceTier.VolumetricSettings.VolumetricQuality);
    }
}
