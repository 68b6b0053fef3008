using FMOD.Studio;
using FMODUnity;
using UnityEngine;

/// <summary>
/// Starts FMOD events attached to a transform and hands back the running instance, so the
/// caller can set its parameters and stop it later.
/// </summary>
public class AudioPlayer
{
    public static readonly AudioPlayer instance = new AudioPlayer();

    public EventInstance Play(EventReference eventReference, Transform attachTo)
    {
        EventInstance eventInstance = RuntimeManager.CreateInstance(eventReference);
        if (attachTo != null)
        {
            RuntimeManager.AttachInstanceToGameObject(eventInstance, attachTo);
        }

        eventInstance.start();
        return eventInstance;
    }
}
