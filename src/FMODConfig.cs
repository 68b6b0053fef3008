/*
 * Audio config asset holding a single FMOD event, kept both as a legacy path string and as an
 * EventReference that the AudioClipNameReference property reads and writes.
 */
using UnityEngine;
using History = Opsive.Shared.Audio.AudioConfig.History;
using FMODUnity;
using Opsive.Shared.Audio;

/// <summary>
/// Represents a single FMOD audio clip.
/// </summary>
[CreateAssetMenu(fileName = "FMODConfig", menuName = "Opsive/Audio/FMOD Config", order = 0)]
public class FMODConfig : AudioConfig
{
    /// <summary>
    /// The MigrateTo setting on EventRef names audioClipNameReference as the field this path string
    /// is moved into.
    /// </summary>
    [SerializeField][FMODUnity.EventRef(MigrateTo = "audioClipNameReference")] public string audioClipName; // The AudioClip object reference.
    [SerializeField] public FMODUnity.EventReference audioClipNameReference;

    public EventReference AudioClipNameReference 
    {
        get { return audioClipNameReference; }
        set { audioClipNameReference = value; }
    }
}
