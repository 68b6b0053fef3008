/*
 * A two-step texture quality. The index chooses the LOD value saved through SaveLoadManager and
 * Unity's mipmap streaming memory budget.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingTextureQuality : SettingFunction
{
    public static List<string> TextureOptionList => new List<string> { "#settings_low", "#settings_high" };

    public override void Load()
    {
        GetSetting<StringListSetting>().Set(TextureOptionList);
    }

    public override void Load(SettingsModel settingsModel)
    {
        int texture_quality = settingsModel.TextureQuality;
        // A stored -1 defers to SettingVFXQuality.GlobalVFXQuality, which is fixed once when that
        // class initializes.
        if (texture_quality == -1)
        {
            texture_quality = SettingVFXQuality.GlobalVFXQuality;
        }

        GetSetting<StringListSetting>().Index = texture_quality;
    }

    public override void Save(SettingsModel settingsModel)
    {
        settingsModel.TextureQuality = GetSetting<StringListSetting>().Index;
    }

    public override void ApplySetting()
    {
        // High (index 1) gives LOD 1 and a 3000 MB streaming budget. Low, or any other index,
        // gives 0.2 and 1000 MB.
        SaveLoadManager.cache.SetFloat("LOD", (SelectedIndex() == 1) ? 1f : 0.2f);
        QualitySettings.streamingMipmapsMemoryBudget = ((SelectedIndex() == 1) ? 3000u : 1000u);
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
        // GameSettings turns the tier's texture quality into a position in TextureOptionList.
        GetSetting<StringListSetting>().Index = GameSettings.GetTextureQuality(devicePerformanceTier.TextureQuality);
    }
}
