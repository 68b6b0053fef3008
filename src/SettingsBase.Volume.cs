/// <summary>
/// The volume sliders of a settings group; the audio settings point them at themselves.
/// </summary>
public abstract partial class SettingsBase
{
    public VolumeSliderSetting MusicVolumeSetting = new VolumeSliderSetting();
    public VolumeSliderSetting SoundFxVolumeSetting = new VolumeSliderSetting();
    public VolumeSliderSetting AmbianceVolumeSetting = new VolumeSliderSetting();
    public VolumeSliderSetting VoipVolumeSetting = new VolumeSliderSetting();
    public VolumeSliderSetting MissionVolumeSetting = new VolumeSliderSetting();
    public VolumeSliderSetting EmoteWheelVolumeSetting = new VolumeSliderSetting();

    /// <summary>
    /// The six volume sliders, in the order of the fields above.
    /// </summary>
    public ISetting[] VolumeSliders => new ISetting[] { MusicVolumeSetting, SoundFxVolumeSetting, AmbianceVolumeSetting,
        VoipVolumeSetting, MissionVolumeSetting, EmoteWheelVolumeSetting };
}
