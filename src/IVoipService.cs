/*
 * A voice chat service. It reports connection state, speech, mutes, text messages, and players
 * joining and leaving through events. It answers per-player queries by cloud ID and controls
 * self-mute, per-player mute, mute-all, channels and push-to-talk. It is IDisposable, so its owner
 * disposes it.
 */
using System;
using System.Threading.Tasks;

public interface IVoipService : IDisposable
{
    public enum VoiceChatConnectionState
    {
        Disconnected,
        Connected,
        Recovering,
        FailedToRecover,
        Recovered
    }

    public event Action<VoiceChatConnectionState> OnConnectionStateChanged;

    public event Action<string, bool> OnSpeechDetected;

    public event Action<string, bool> OnMuteChanged;
    public event Action<bool> OnSelfMuteChanged;

    public event Action<string, string> OnMessageReceived;

    public event Action<string> OnPlayerJoined;
    public event Action<string> OnPlayerLeft;

    public event Action<string, bool> OnMicrophoneMuteChanged;

    public bool IsMutedSelf { get; }

    /// <summary>
    /// A Task, so callers await the answer, which may arrive after the call returns.
    /// </summary>
    public Task<bool> ChatEnabled { get; }

    public VoiceChatConnectionState Status { get; }

    public bool IsMicrophoneMuted(string cloudID);
    public bool IsVoiceMuted(string cloudID);
    public bool IsSpeaking(string cloudID);

    public void MuteSelf(bool state);
    public void MuteVoice(string cloudID, bool mute, bool broadcast = true);

    public void SendTextMessage(string message);

    public void MuteAll(bool state);

    public void JoinChannels();

    public bool IsPlayerRegistered(string cloudID);

    public void PushToTalkPressed(bool value);

    /// <summary>
    /// Returns a Task, so leaving may still be in progress when the call returns.
    /// </summary>
    public Task LeaveChannels();
}
