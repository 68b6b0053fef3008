/// <summary>
/// Holds the settings objects that code outside the settings screen reads: the voice chat mute
/// and volume settings.
/// </summary>
public class StaticSettingsHolder
{
    public static StaticSettingsHolder instance;

    public VolumeSettings voipMuteSettings;

    public StaticSettingsHolder(VolumeSettings voipMuteSettings)
    {
        this.voipMuteSettings = voipMuteSettings;
        instance = this;
    }
}
