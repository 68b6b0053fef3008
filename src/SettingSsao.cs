/*
 * Binds a single SSAO toggle to VolumetricExtras. The model stores it as 1 or 0, and presets take
 * the tier's AllowSsao flag.
 */
using ResourceAssets;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

public class SettingSsao : SettingFunction
{
    public override void Load()
    {
        BoolSetting setting = GetSetting<BoolSetting>();
        // Seeds the toggle from whether SSAO is enabled in the current post-processing setup, then
        // re-seats the same value without broadcasting.
        setting.Set(ManagerRuntimeSettings.cache.IsSsaoEnabled(VolumetricExtras.cache.PostFx));
        setting.SetWithoutBroadcast(setting.Value);
    }

    public override void Load(SettingsModel settingsModel)
    {
        Debug.Log("SSAO Setting loaded: " + settingsModel.Ssao);
        // Any nonzero stored value counts as enabled.
        GetSetting<BoolSetting>().Value = settingsModel.Ssao != 0;
    }

    public override void Save(SettingsModel settingsModel)
    {
        Debug.Log("Saving SSAO Setting: " + GetSetting<BoolSetting>().Value);
        settingsModel.Ssao = GetSetting<BoolSetting>().Value ? 1 : 0;
    }

    public override void ApplySetting()
    {
        VolumetricExtras.cache.SetSsao(GetSetting<BoolSetting>().Value);
    }

    public override void DeletePlayerPrefs()
    {
        base.DeletePlayerPrefs();
        BoolSetting setting = GetSetting<BoolSetting>();
        setting.SetWithoutBroadcast(setting.Value);
        SetAsMemento();
    }

    public override void SetPreset(int index)
    {
        // The setting is applied right away only when SetWithoutBroadcast returns true for the
        // tier's AllowSsao value.
        if (GetSetting<BoolSetting>().SetWithoutBroadcast(DevicePerformance.cache.GetDevicePerformanceTier().VolumetricSettings.AllowSsao))
        {
            ApplySetting();
        }
    }
}
