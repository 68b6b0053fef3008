using UnityEngine;
using UnityEngine.Audio;
using History = Opsive.Shared.Audio.AudioConfig.History;
using FMODUnity;
using FMOD.Studio;
using Opsive.Shared.Audio;

/// <summary>
/// The primary FMOD controller.
/// </summary>
[CreateAssetMenu(fileName = "FMODManagerModule", menuName = "Opsive/Audio/FMOD Manager Module", order = 2)]
public partial class FMODManagerModule : AudioManagerModule
{
    /// <summary>
    /// Plays the audio clip.
    /// </summary>
    /// <param name="gameObject">The GameObject attempting to play the audio clip.</param>
    /// <param name="audioClipInfo">The audio clip to play on the AudioSource.</param>
    /// <returns>Returns the amount of time before the audio can play again.</returns>
    public override PlayResult PlayAudio(GameObject gameObject, AudioClipInfo audioClipInfo)
    {
        // Without source data or an AudioSource nothing plays and null is returned.
        if (audioClipInfo.AudioSourceData == null || audioClipInfo.AudioSourceData.Source == null) { 
            return null; }

        AudioSource source = audioClipInfo.AudioSourceData.Source;

        // Non-FMOD source data skips the start below, but later branches still read
        // fmodAudioSourceData and assume it is set.
        var fmodAudioSourceData = audioClipInfo.AudioSourceData as FMODAudioSourceData;

        // Loop the audio clip if the duration is specified.
        float duration = HasValidDuration(audioClipInfo, source.clip) ? audioClipInfo.Duration : source.clip.length;
        PlayResult playResult;
        if (history.HasReachedMaxEntries(audioClipInfo, out playResult))
        {
            return playResult;
        }

        // An audio state can specify a specific pitch.
        if (audioStatePitch.TryGetValue(audioClipInfo.AudioState, out var pitch))
        {
            audioClipInfo.Pitch = pitch;
            source.pitch = pitch;
        }

        if (audioStateVolume.ContainsKey(audioClipInfo.AudioState))
        {
            audioClipInfo.Volume = audioStateVolume[audioClipInfo.AudioState];
            source.volume = audioStateVolume[audioClipInfo.AudioState];
        }

        //get rid of value changes not set at Zero global volume.
        source.mute = maxVolume == 0;
        source.volume = maxVolume * source.volume;

        bool isLocalPlayer;
        int entryIndex = history.HasAPreviousEntry(audioClipInfo, out isLocalPlayer);

        // Always stop the player if the player-based sounds can only play from a single source.
        if (matchHistoryEntries == MatchHistoryEntries.MatchSourcePlayerStopOnNewPlay && isLocalPlayer)
        {
            if (!fmodAudioSourceData.IsPlaying)
            {
                // Load sample data and register a callback to start playing once the sample data is loaded.
                fmodAudioSourceData.Instance.setCallback(AudioEventCallback, EVENT_CALLBACK_TYPE.ALL);
                fmodAudioSourceData.Instance.loadSampleData();
                return new PlayResult(duration);
            }
        }

        // An earlier entry for this clip either restarts it in a stop-on-new-play mode or blocks
        // it as still within its time limit.
        if (entryIndex != -1)
        {
            if (matchHistoryEntries == MatchHistoryEntries.MatchSourceStopOnNewPlay || (matchHistoryEntries == MatchHistoryEntries.MatchSourcePlayerStopOnNewPlay && isLocalPlayer))
            {
                if (!fmodAudioSourceData.IsPlaying)
                {
                    // Load sample data and register a callback to start playing once the sample data is loaded.
                    fmodAudioSourceData.Instance.setCallback(AudioEventCallback, EVENT_CALLBACK_TYPE.ALL);
                    fmodAudioSourceData.Instance.loadSampleData();
                    return new PlayResult(duration);
                }
            }
            else
            {
                // The audio clip has already played within its time limit.
                return null;
            }
        }

        // Add the audio history.
        var historyEntry = EnqueueSource(audioClipInfo, source);

        // The object pool may not allocate a new AudioSource based on the AudioConfig settings.
        if (historyEntry == null)
        {
            return null;
        }

        if (fmodAudioSourceData != null)
        {
            // The FMOD instance is started only once the history has let the clip play.
            fmodAudioSourceData.Instance.start();
            fmodAudioSourceData.IsPlaying = true;
            playResult.AudioSourceData = fmodAudioSourceData;
            fmodAudioSourceData.Instance.getPlaybackState(out var currentPlaybackState);
            Debug.LogError("PLAYING INSTANCE " + audioClipInfo.FullName + " : " + (currentPlaybackState == PLAYBACK_STATE.PLAYING));

        }

        // The stop is scheduled after NextPlayTime divided by pitchUsedForEstimation, so higher
        // pitch stops sooner.
        if (playResult.NextPlayTime > 0)
        {
            // Finished playing.
            Opsive.Shared.Game.Scheduler.Schedule(playResult.NextPlayTime / pitchUsedForEstimation, 
                historyEntry.AudioClipEntry.StopPlaying);
        }

        return playResult;
    }

    /// <summary>
    /// Plays the specified audio clip info at the specified position.
    /// </summary>
    /// <param name="gameObject">The GameObject attempting to play the audio clip.</param>
    /// <param name="audioClipInfo">Contains the information about the audio clip to play.</param>
    /// <param name="position">The position to play the audio clip at.</param>
    /// <returns>Returns the amount of time before the audio can play again.</returns>
    public override PlayResult PlayAtPosition(GameObject gameObject, AudioClipInfo audioClipInfo, Vector3 position)
    {
        // Works on a clone so the positioned copy does not change the caller's clip info.
        AudioClipInfo audioClipInfoClone = audioClipInfo.Clone();
        if (audioClipInfoClone == null || (audioClipInfoClone.AudioSourceData = ((FMODAudioSourceData)audioClipInfoClone.AudioSourceData).CopyWithPosition(position)) == null)
        {
            return null;
        }

        // Play the audio clip after the settings have been copied.
        PlayResult result = PlayAudio(gameObject, audioClipInfoClone);
        // On failure the clone and its positioned source data are returned to the pool so they are
        // not leaked.
        if (result == null)
        {
            // The clip may fail to play if the audio is from the player and is within the camera near clip plane.
            audioClips.ReturnObject(audioClipInfoClone);
            ((FMODAudioSourceData)audioClipInfoClone.AudioSourceData).Deallocate(audioClipInfoClone);
        }
        return result;
    }

    /// <summary>
    /// Stops the audio from playing.
    /// </summary>
    /// <param name="gameObject">The GameObject attempting to stop the audio clip.</param>
    /// <param name="audioConfig">The audio clip to stop playing on the AudioSource.</param>
    public override AudioSource Stop(GameObject gameObject, AudioConfig audioConfig)
    {
        return history.RemoveAudio(gameObject, audioConfig);
    }

    /// <summary>
    /// Stop playing the specified clip.
    /// </summary>
    /// <param name="gameObject">The GameObject attempting to stop the audio clip.</param>
    /// <param name="playResult">Determines which audio has been played.</param>
    /// <returns>Returns the AudioSource that was stopped.</returns>
    public override AudioSource Stop(GameObject gameObject, PlayResult playResult)
    {
        if (playResult.AudioSourceData != null)
        {
            var instance = ((FMODAudioSourceData)playResult.AudioSourceData).Instance;
            PLAYBACK_STATE playbackState;
            instance.getPlaybackState(out playbackState);
            if (playbackState == PLAYBACK_STATE.PLAYING)
            {
                // Only a playing instance is stopped, letting it fade out; null is always
                // returned.
                instance.stop(STOP_MODE.ALLOWFADEOUT);
            }
        }

        return null;
    }
}
