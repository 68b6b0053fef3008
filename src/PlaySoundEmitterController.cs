/*
 * Plays or stops FMOD emitters looked up by integer key in an Odin-serialized dictionary; a key
 * that is missing is ignored without error.
 */
using System.Collections.Generic;
using UnityEngine;
using FMODUnity;
using Sirenix.OdinInspector;

public class PlaySoundEmitterController : SerializedMonoBehaviour
{
    public Dictionary<int, StudioEventEmitter> SoundEmitters;

	public void PlaySoundEmitterByIndex(int index)
    {
        if(SoundEmitters.ContainsKey(index))
        {
            SoundEmitters[index].Play();
        }
    }

    public void StopSoundEmitterByIndex(int index)
    {
        if(SoundEmitters.ContainsKey(index))
        {
            SoundEmitters[index].Stop();
        }
        
    }
}
