/*
 * Pairs an FMOD event with a delay in milliseconds, held as a long; fmod reads the event only from
 * eventReference, never from the eventRef string.
 */
using System;
using Code.Gameplay;
using Code.Utilities.Attributes;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class DelayedAudio
{
    public long msDelay;
    [FMODUnity.EventRef(MigrateTo = nameof(eventReference))]
    public string eventRef;
    public FMODUnity.EventReference eventReference;

    /// <summary>
    /// The FMOD event this plays (eventReference).
    /// </summary>
    public FMODUnity.EventReference fmod => eventReference;
}
