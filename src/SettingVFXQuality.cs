/*
 * A three-step VFX detail option, stored as an index. It is applied by writing a detail level into
 * the client quality settings.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SettingVFXQuality : SettingFunction
{
    /// <summary>
    /// Computed once by UpdateGlobalVFXQuality when the class first initializes.
    /// SettingTextureQuality reads it as the fallback for an unset texture quality.
    /// </summary>
    public static readonly int GlobalVFXQuality = UpdateGlobalVFXQuality();

    public static List<string> TextureOptionList => new List<string> { "#settings_basic", "#settings_advanced", "#settings_complete" };

    public override void Load()
    {
        GetSetting<StringListSetting>().Set(TextureOptionList);
    }

    public int SelectedIndex()
    {
        return GetSetting<StringListSetting>().Index;
    }

    public override void Load(SettingsModel settingsModel)
    {
        GetSetting<StringListSetting>().Index = settingsModel.VfxQuality;
    }

    public override void Save(SettingsModel settingsModel)
    {
        settingsModel.VfxQuality = GetSetting<StringListSetting>().Index;
    }

    /// <summary>
    /// The VFX detail switchers' level: complete is 1 (high), advanced 2 (mid), basic 3 (low).
    /// </summary>
    public override void ApplySetting()
    {
        BehaviourTreeComponents.ClientSettings.Instance.CurrentSettings.qualitySettings.vfxDetailSetting = 3 - SelectedIndex();
    }

    public override void DeletePlayerPrefs()
    {
        base.DeletePlayerPrefs();
        StringListSetting setting = GetSetting<StringListSetting>();
        setting.SetWithoutBroadcast(setting.Index);
        SetAsMemento();
    }

    public override void SetPreset(int index)
    {
        DevicePerformanceTier devicePerformanceTier = DevicePerformance.cache.GetDevicePerformanceTier();
        // GameSettings turns the tier's VFX quality into a position in TextureOptionList.
        GetSetting<StringListSetting>().Index = GameSettings.GetVFXQuality(devicePerformanceTier.VFXQuality);
    }
}
