using System;
using System.Collections.Generic;
using FMOD.Studio;
using FMODUnity;
using Opsive.Shared.Audio;
using UnityEngine;

/// <summary>
/// Audio source data of a clip played through FMOD: the event instance it plays, whether it plays,
/// and where.
/// </summary>
public class FMODAudioSourceData : AudioSourceData
{
    private static readonly Dictionary<IntPtr, FMODAudioSourceData> s_byInstance = new Dictionary<IntPtr, FMODAudioSourceData>();

    private EventInstance _instance;

    public EventInstance Instance
    {
        get => _instance;
        set
        {
            if (_instance.handle != IntPtr.Zero)
                s_byInstance.Remove(_instance.handle);
            _instance = value;
            if (_instance.handle != IntPtr.Zero)
                s_byInstance[_instance.handle] = this;
        }
    }

    public bool IsPlaying { get; set; }

    public Vector3 Position { get; set; }

    /// <summary>
    /// The source data of the instance, if one was made for it.
    /// </summary>
    public static bool TryGetByInstance(IntPtr instanceHandle, out FMODAudioSourceData data)
    {
        return s_byInstance.TryGetValue(instanceHandle, out data);
    }

    /// <summary>
    /// A copy on the same source and instance, placed at the position.
    /// </summary>
    public FMODAudioSourceData CopyWithPosition(Vector3 position)
    {
        var copy = new FMODAudioSourceData
        {
            Source = Source,
            Instance = Instance,
            IsPlaying = IsPlaying,
            Position = position
        };
        copy.Instance.set3DAttributes(position.To3DAttributes());
        return copy;
    }

    /// <summary>
    /// Lets go of the instance once the clip that played it is done with it.
    /// </summary>
    public void Deallocate(AudioClipInfo audioClipInfo)
    {
        IsPlaying = false;
        if (_instance.handle != IntPtr.Zero)
        {
            s_byInstance.Remove(_instance.handle);
            _instance.release();
        }
        _instance = default;

        if (audioClipInfo != null && audioClipInfo.AudioSourceData == this)
            audioClipInfo.AudioSourceData = null;
    }
}
