using System;

/// <summary>
/// One volume slider of the audio settings: its power (0 to 1) and the settings group it belongs to;
/// a change of power sets the audio group's volumes.
/// </summary>
[Serializable]
public class VolumeSliderSetting : FloatSetting
{
    [NonSerialized] public SettingsBase _instance;

    public VolumeSliderSetting() : base(1f, 0f, 1f)
    {
        OnValueChanged = _ => (_instance as VolumeSettings)?.ApplyVolumeSettings();
    }

    public float Power
    {
        get => Value;
        set => SetValue(value);
    }
}
