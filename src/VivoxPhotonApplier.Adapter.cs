using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Photon.Pun;
using UnityEngine;

public partial class VivoxPhotonApplier
{
    /// <summary>
    /// Vivox volumes run from -50 (silent) to 50; 0 leaves a voice as it is.
    /// </summary>
    public const int MinVolume = -50;
    public const int MaxVolume = 50;

    /// <summary>
    /// The audio source playing each player's voice, by player ID; the local player's is the
    /// microphone.
    /// </summary>
    public Dictionary<string, AudioSource> playerIdToAudioSource = new Dictionary<string, AudioSource>();

    public AudioSource mainPlayerMicrophone;

    public readonly VoiceTransmitter transmitter = new VoiceTransmitter();

    /// <summary>
    /// Set while the local player leaves one channel to join another.
    /// </summary>
    public bool Rejoin;

    public bool OverwritePEditorOutputValue;
    public bool DryFaderFMODOverwrite;

    public bool Initialized { get; private set; }

    /// <summary>
    /// The audio channel being joined or joined; null when none.
    /// </summary>
    public string CurrentChannel { get; private set; }

    public int InputVolume { get; private set; }

    /// <summary>
    /// The volume set for each player ID, kept for sources that appear later.
    /// </summary>
    public readonly Dictionary<string, int> voiceVolumes = new Dictionary<string, int>();

    /// <summary>
    /// The player last heard speaking in each channel.
    /// </summary>
    public readonly Dictionary<string, string> availableSpeakers = new Dictionary<string, string>();

    private CancellationTokenSource _pending = new CancellationTokenSource();

    /// <summary>
    /// Starts hearing the room's player properties (the microphone mute states).
    /// </summary>
    public void Init()
    {
        if (Initialized)
            return;

        Initialized = true;
        PhotonNetwork.AddCallbackTarget(this);
    }

    public void SetVoiceVolume(string playerId, int volume)
    {
        voiceVolumes[playerId] = Mathf.Clamp(volume, MinVolume, MaxVolume);
        if (playerIdToAudioSource.TryGetValue(playerId, out AudioSource source) && source != null)
            ApplyVolume(source, voiceVolumes[playerId]);
    }

    public void SetAvailableSpeaker(string channel, string playerId)
    {
        availableSpeakers[channel] = playerId;
    }

    public void RemoveRemoteVoice(string playerId)
    {
        playerIdToAudioSource.Remove(playerId);
        voiceVolumes.Remove(playerId);
    }

    /// <summary>
    /// The microphone volume; 0 publishes the microphone as muted to the room.
    /// </summary>
    public void SetInputVolume(int volume)
    {
        InputVolume = volume;
        SetLocalMicrophoneMute(volume == 0);
    }

    /// <summary>
    /// The room property that marks who joined the channel.
    /// </summary>
    public string JoinChannelName(string channel) => "vivox.join." + channel;

    public void InitJoinChannel(string channel)
    {
        CurrentChannel = channel;
    }

    public void UnintJoinChannel(string channel)
    {
        if (CurrentChannel == channel)
            CurrentChannel = null;
        Rejoin = false;
    }

    public void MuteAll()
    {
        foreach (AudioSource source in playerIdToAudioSource.Values)
        {
            if (source != null)
                source.mute = true;
        }
    }

    public void UnmuteAll()
    {
        foreach (KeyValuePair<string, AudioSource> pair in playerIdToAudioSource)
        {
            if (pair.Value != null)
                pair.Value.mute = voiceVolumes.TryGetValue(pair.Key, out int volume) && volume <= MinVolume;
        }
    }

    /// <summary>
    /// Unmutes the voices after the delay, unless CancelInvokes comes first.
    /// </summary>
    public async Task UnmuteAfter(int milliseconds)
    {
        CancellationToken token = _pending.Token;
        try
        {
            await Task.Delay(milliseconds, token);
        }
        catch (TaskCanceledException)
        {
            return;
        }

        UnmuteAll();
    }

    public void CancelInvokes()
    {
        _pending.Cancel();
        _pending = new CancellationTokenSource();
    }

    /// <summary>
    /// Forgets the channel's speakers and volumes, as after leaving it.
    /// </summary>
    public void Reset()
    {
        CancelInvokes();
        availableSpeakers.Clear();
        voiceVolumes.Clear();
        Rejoin = false;
    }

    /// <summary>
    /// After the voice service came back: the kept volumes are put on the sources again.
    /// </summary>
    public void Restarted()
    {
        Rejoin = false;
        foreach (KeyValuePair<string, int> pair in voiceVolumes)
        {
            if (playerIdToAudioSource.TryGetValue(pair.Key, out AudioSource source) && source != null)
                ApplyVolume(source, pair.Value);
        }
    }

    private static void ApplyVolume(AudioSource source, int volume)
    {
        source.mute = volume <= MinVolume;
        source.volume = Mathf.InverseLerp(MinVolume, MaxVolume, volume);
    }
}

/// <summary>
/// Sends the local microphone: how the player starts talking.
/// </summary>
public class VoiceTransmitter
{
    public VolumeSettings.VoiceActivationMethod ActivationMethod;
}
