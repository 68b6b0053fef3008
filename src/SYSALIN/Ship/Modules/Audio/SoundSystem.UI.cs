using FMODUnity;

public partial class SoundSystem
{
    public static readonly SoundSystem Instance = new SoundSystem();

    /// <summary>
    /// Plays a 2D sound event (a menu sound) once at the given volume.
    /// </summary>
    public SoundBankInstance PlayEvent(EventReference sound, float volume = 1f)
    {
        var instance = RuntimeManager.CreateInstance(sound);
        instance.start();
        var played = new SoundBankInstance(instance);
        played.setVolume(volume);
        return played;
    }
}
