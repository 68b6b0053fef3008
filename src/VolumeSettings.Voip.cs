/// <summary>
/// The voice chat values the Vivox settings applier hands to the voice manager: mute, activation,
/// volumes and the chosen devices (-1 for the system's default).
/// </summary>
public partial class VolumeSettings
{
    public bool micMute;

    /// <summary>
    /// Whether the speaker icon follows push-to-talk rather than the voice threshold.
    /// </summary>
    public bool voiveSkakerPtt;
    public VoiceActivationMethod voiceChatType = VoiceActivationMethod.VoiceActivated;
    public int voiceChatVolume = 50;
    public int microphoneVolume = 50;
    public int inputDevice = -1;
    public int outputDevice = -1;
}
