using FMODUnity;
using UnityEngine;

/// <summary>
/// One sound event as its own singleton, named after the event's path, that plays it once.
/// </summary>
public abstract class OneShotAudioEvent<T> where T : OneShotAudioEvent<T>, new()
{
    public static T Instance { get; } = new T();

    /// <summary>The event's path ("event:/...").</summary>
    public abstract string Path { get; }

    public EventReference Event => EventReference.Find(Path);

    /// <summary>
    /// Plays the event once, following <paramref name="attachTo"/> when given, else at
    /// <paramref name="position"/>. False when the event has no path.
    /// </summary>
    public bool TryPlayOneShot(Vector3 position, GameObject attachTo)
    {
        if (string.IsNullOrEmpty(Path))
            return false;
        if (attachTo)
            RuntimeManager.PlayOneShotAttached(Event, attachTo);
        else
            SoundSystem.PlayOneShot(Event, position);
        return true;
    }
}
