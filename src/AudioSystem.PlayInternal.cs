using FMODUnity;

public static partial class AudioSystem
{
    /// <summary>
    /// Plays the FMOD event at the given path in the given way.
    /// </summary>
    public static void PlayInternal(string eventPath, AudioPlayType playType)
    {
        if (string.IsNullOrEmpty(eventPath))
        {
            return;
        }

        switch (playType)
        {
            case AudioPlayType.Single:
                RuntimeManager.PlayOneShot(eventPath);
                break;
        }
    }
}
