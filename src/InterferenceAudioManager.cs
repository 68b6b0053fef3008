/*
 * Drives two FMOD emitters from sector twist callbacks: the loop plays from effect start until
 * effect end, and the one-shot sound plays each time the effect is applied.
 */
using SYSALIN.Client.Quests.SectorTwists;
using FMODUnity;
using UnityEngine;
using static Unity.Mathematics.math;

public class InterferenceAudioManager : MonoBehaviour
{
    [SerializeField]
    public Interference interference;

    [SerializeField]
    public StudioEventEmitter interferenceSoundLoop;

    [SerializeField]
    public StudioEventEmitter interferenceSoundEffect;

    public Transform _originalTransform;

    public void Awake()
    {
        // Stores a reference to this object's own Transform, not a copy of its values.
        _originalTransform = transform;
    }

    public void OnEffectEnded(SectorTwist t)
    {
        interferenceSoundLoop.Stop();
    }

    public void OnEffectStarted(SectorTwist t)
    {
        interferenceSoundLoop.Play();
    }

    public void OnEffectApplied(SectorTwist t)
    {
        interferenceSoundEffect.Play();
    }
}
