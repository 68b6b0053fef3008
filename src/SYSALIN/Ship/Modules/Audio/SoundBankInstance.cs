using FMOD.Studio;

/// <summary>
/// One playing sound from the <see cref="SoundBank"/>, whose volume can still be changed.
/// </summary>
public class SoundBankInstance
{
    public EventInstance Instance;

    public SoundBankInstance(EventInstance instance)
    {
        Instance = instance;
    }

    public void setVolume(float volume)
    {
        Instance.setVolume(volume);
    }
}
