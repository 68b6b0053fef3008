/// <summary>
/// The local player's voice chat state: mute, how the microphone opens, volumes, and whether the
/// other players' voices are blocked.
/// </summary>
public class VivoxVoiceManager
{
    public static VivoxVoiceManager _instance;
    public static VivoxVoiceManager Instance => _instance ??= new VivoxVoiceManager();

    /// <summary>
    /// The "muted" marker shown beside the player's own name.
    /// </summary>
    public class SelfMuteIndicator
    {
        public bool enabled;
    }

    public readonly SelfMuteIndicator SelfText = new SelfMuteIndicator();

    public bool IsActivatedInputDevice;
    public bool IsSelfMuted;
    public bool IsPushToTalk;

    /// <summary>
    /// The level (dB) the microphone has to pass to send while voice activated.
    /// </summary>
    public float MicThreshold = -20f;
    public bool OtherUsersBlocked;
    public VolumeSettings.VoiceActivationMethod VoiceActivationMode;
    public int OutputDeviceVolume;
    public int InputDeviceVolume;

    /// <summary>
    /// Mutes or unmutes the player's microphone.
    /// </summary>
    public void SelfMute(ref bool mute)
    {
        IsSelfMuted = mute;
    }

    /// <summary>
    /// Mutes or unmutes the microphone while it sends above a threshold; with push-to-talk the
    /// microphone stays shut until the key opens it.
    /// </summary>
    public void SelfMute(ref bool mute, bool pushToTalk, float threshold)
    {
        IsPushToTalk = pushToTalk;
        MicThreshold = threshold;
        IsSelfMuted = mute;
    }

    public void BlockOtherUsersMute(bool block)
    {
        OtherUsersBlocked = block;
    }
}
