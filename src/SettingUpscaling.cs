/*
 * Two settings, upscaler type in slot 0 and quality in slot 1. The type is shown from
 * _upscaleLabelList but saved, and passed to TAA, as the code at the same position in
 * _upscaleTypeCodeList, so the two lists must stay index-aligned. Saving the code rather than the
 * index means an unknown saved code loads as DefaultTypeIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

public class SettingUpscaling : SettingFunction
{
    public const string UPSCALE_TYPE_NONE = "NONE";

    public const string UPSCALE_TYPE_FSR3 = "FSR3";

    public const string UPSCALE_TYPE_DLSS = "DLSS";

    public const string LABEL_NONE = "#settings_upscale_none";

    public const string LABEL_DLSS = "#settings_upscale_dlss";

    public const string LABEL_FSR3 = "#settings_upscale_fsr_3";

    public static int DefaultTypeIndex = 0;

    public static int DefaultQualityIndex = 2;

    public static float[] QualityScreenPercentages = new float[5] { 0.33f, 0.5f, 0.58f, 0.67f, 1f };

    public List<string> _upscaleLabelList;

    public List<string> _upscaleTypeCodeList;

    public SettingsBase _settingsBase;

    public static List<string> DLSSQualityList => new List<string> { "#settings_off", "#settings_dlss_performance", "#settings_dlss_balanced", "#settings_dlss_quality", "#settings_dlss_ultraquality" };

    public StringListSetting UpscalingTypeSetting => GetSetting<StringListSetting>(0);

    public StringListSetting UpscalingQualitySetting => GetSetting<StringListSetting>(1);

    /// <summary>
    /// Indexing throws when the type index is outside _upscaleTypeCodeList.
    /// </summary>
    public string SelectedUpscaleType => _upscaleTypeCodeList[UpscalingTypeSetting.Index];

    public void OnUpscaleTypeChanged(string obj)
    {
        // The switch is skipped when VolumetricExtras.cache or its TAA tests false.
        if (VolumetricExtras.cache && VolumetricExtras.cache.TAA)
        {
            VolumetricExtras.cache.TAA.SwitchUpscaleMethod(SelectedUpscaleType);
        }
    }

    public override void Load()
    {
        UpscalingTypeSetting.Set(_upscaleLabelList);
        UpscalingQualitySetting.Set(DLSSQualityList);
    }

    public override void Load(SettingsModel settingsModel)
    {
        int typeIndex = _upscaleTypeCodeList.IndexOf(settingsModel.UpscaleKind);
        // A code not found in the list, such as an empty one, falls back to DefaultTypeIndex.
        UpscalingTypeSetting.Index = (typeIndex >= 0) ? typeIndex : DefaultTypeIndex;
        UpscalingQualitySetting.Index = settingsModel.UpscaleQuality;
    }

    public override void Save(SettingsModel settingsModel)
    {
        settingsModel.UpscaleKind = _upscaleTypeCodeList[UpscalingTypeSetting.Index];
        settingsModel.UpscaleQuality = UpscalingQualitySetting.Index;
    }

    public override void DeletePlayerPrefs()
    {
        base.DeletePlayerPrefs();
        StringListSetting upscalingTypeSetting = UpscalingTypeSetting;
        upscalingTypeSetting.SetWithoutBroadcast(upscalingTypeSetting.Index);
        StringListSetting upscalingQualitySetting = UpscalingQualitySetting;
        upscalingQualitySetting.SetWithoutBroadcast(upscalingQualitySetting.Index);
        // Type changes are hooked to OnUpscaleTypeChanged, which forwards the selected code to
        // TAA.
        UpscalingTypeSetting.SubscribeToChange(OnUpscaleTypeChanged);
        SetAsMemento();
    }

    public override void ApplySetting()
    {
        // Applying only reassigns the option lists. The upscaler switch itself happens in
        // OnUpscaleTypeChanged.
        UpscalingTypeSetting.Set(_upscaleLabelList);
        UpscalingQualitySetting.Set(DLSSQualityList);
    }

    public override void SetPreset(int index)
    {
        DevicePerformanceTier devicePerformanceTier = DevicePerformance.cache.GetDevicePerformanceTier();
        UpscalingTypeSetting.Index = GameSettings.GetUpscalingType(devicePerformanceTier.UpscalingType);
        UpscalingQualitySetting.Index = GameSettings.GetUpscalingQuality(devicePerformanceTier.UpscalingQuality);
        UpscalingTypeSetting.SubscribeToChange(OnUpscaleTypeChanged);
    }

    public bool SupportsDLSS()
    {
        return false;
    }

    public bool SupportsFSR3()
    {
        // True only when the player avatar exists and its current camera carries an
        // FfxFsr3Upscaler component.
        return PlayerAvatar.cache && PlayerAvatar.cache.CurrentCamera.TryGetComponent<FfxFsr3Upscaler>(out _);
    }
}
