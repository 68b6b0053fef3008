using System;

/// <summary>
/// One volume slider of the audio settings: its power (0 to 1) and the settings group it belongs to.
/// </summary>
[Serializable]
public class VolumeSliderSetting
{
    [NonSerialized] public SettingsBase _instance;

    public float Power = 1f;
}
