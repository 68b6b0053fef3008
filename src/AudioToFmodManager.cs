using System.Collections.Generic;

/// <summary>
/// Keeps the streams that play voice audio through FMOD: the voice chat's stream (cachedVivox),
/// whose settings the others copy, and every stream set up so far.
/// </summary>
public class AudioToFmodManager
{
    public static AudioToFmod cachedVivox;

    public static readonly AudioToFmodManager main = new AudioToFmodManager();

    /// <summary>
    /// False while a stream is being set up; true once the last one was adopted.
    /// </summary>
    public bool IsInitialized;

    public readonly List<AudioToFmod> Streams = new List<AudioToFmod>();

    public void Adopt(AudioToFmod stream)
    {
        if (!Streams.Contains(stream))
        {
            Streams.Add(stream);
        }

        IsInitialized = true;
    }
}
