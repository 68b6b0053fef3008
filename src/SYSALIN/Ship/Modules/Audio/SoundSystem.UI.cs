using FMODUnity;

public partial class SoundSystem
{
    public static readonly SoundSystem Instance = new SoundSystem();

    /// <summary>
    /// Plays a 2D sound event (a menu sound) once at the given volume; an event that is not set
    /// up plays nothing and gives null.
    /// </summary>
    public SoundBankInstance PlayEvent(EventReference sound, float volume = 1f)
    {
        if (sound.IsNull)
        {
            return null;
        }

        var instance = RuntimeManager.CreateInstance(sound);
        instance.start();
        var played = new SoundBankInstance(instance);
        played.setVolume(volume);
        return played;
    }
}
