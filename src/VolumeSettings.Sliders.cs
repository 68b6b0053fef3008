public partial class VolumeSettings
{
    /// <summary>
    /// Sets the VCA the slider controls to the slider's power, scaled by scale.
    /// </summary>
    public void SetVCAVolumeWithSlider(VolumeSliderSetting slider, float scale = 1f)
    {
        // A slider that is none of the known settings maps to null and changes nothing.
        string path = VcaPathOf(slider);
        if (path != null)
        {
            // A Power of 0.8 with a scale of 0.5 sets the VCA to 0.4.
            SetVCAVolume(path, slider.Power * scale);
        }
    }

    private string VcaPathOf(VolumeSliderSetting slider)
    {
        // Matches by reference and the first match wins. Each slider setting maps to one FMOD VCA
        // path.
        if (slider == MusicVolumeSetting) return FmodVcaMusicPath;
        if (slider == SoundFxVolumeSetting) return FmodVcaSfxPath;
        if (slider == AmbianceVolumeSetting) return FmodVcaAmbiencePath;
        if (slider == VoipVolumeSetting) return FmodVcaVoiceChatPath;
        if (slider == MissionVolumeSetting) return FmodVcaMissionSpeechPath;
        if (slider == EmoteWheelVolumeSetting) return FmodVcaPlayerEmotesPath;
        return null;
    }
}
