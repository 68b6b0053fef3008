using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using PlayFab.ClientModels;
using UnityEngine;
using SYSALIN.Game.Player;
using Opsive.Shared.Events;

/// <summary>
/// The default mock voice chat service.
/// </summary>
public class MockVoiceChat : IVoipService, System.IDisposable
{
	/// <summary>
	/// Backs OnConnectionStateChanged. The mock never raises this or the events below, so handlers
	/// stay uncalled.
	/// </summary>
	private System.Action<IVoipService.VoiceChatConnectionState> connectionStateChanged;
	public event System.Action<IVoipService.VoiceChatConnectionState> OnConnectionStateChanged
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            connectionStateChanged += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            connectionStateChanged -= value;
        }
	}

	private System.Action<string, bool> speechDetected;
	public event System.Action<string, bool> OnSpeechDetected
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            speechDetected += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            speechDetected -= value;
        }
	}

	private System.Action<string, bool> muteChanged;
	public event System.Action<string, bool> OnMuteChanged
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            muteChanged += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            muteChanged -= value;
        }
	}

	private System.Action<bool> selfMuteChanged;
	public event System.Action<bool> OnSelfMuteChanged
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            selfMuteChanged += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            selfMuteChanged -= value;
        }
	}

	private System.Action<string, string> messageReceived;
	public event System.Action<string, string> OnMessageReceived
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            messageReceived += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            messageReceived -= value;
        }
	}

	private System.Action<string> playerJoined;
	public event System.Action<string> OnPlayerJoined
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            playerJoined += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            playerJoined -= value;
        }
	}

	private System.Action<string> playerLeft;
	public event System.Action<string> OnPlayerLeft
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            playerLeft += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            playerLeft -= value;
        }
	}

	private System.Action<string, bool> microphoneMuteChanged;
	public event System.Action<string, bool> OnMicrophoneMuteChanged
	{
        [MethodImpl(MethodImplOptions.NoInlining)]
        add
        {
            microphoneMuteChanged += value;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        remove
        {
            microphoneMuteChanged -= value;
        }
	}

	/// <summary>
	/// Gets the status.
	/// </summary>
	/// <value>The status.</value>
    public IVoipService.VoiceChatConnectionState Status
    {
        // Always connected, so callers never wait on a connection with the mock.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => IVoipService.VoiceChatConnectionState.Connected;
    }

	/// <summary>
	/// Gets a value indicating whether this instance is muted self.
	/// </summary>
	/// <value><c>true</c> if this instance is muted self; otherwise, <c>false</c>.</value>
    public bool IsMutedSelf
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => false;
    }

    Task<bool> IVoipService.ChatEnabled
    {
        // Already-completed task with false, so awaiting it never blocks.
        [MethodImpl(MethodImplOptions.NoInlining)]
        get => Task.FromResult(false);
    }

	/// <summary>
	/// Determines whether this player is registered.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsPlayerRegistered(string playerID) => false; 
	
	/// <summary>
	/// Determines whether this instance disconnect all channels.
	/// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DisconnectAllChannels() { }

	/// <summary>
	/// Determines whether this instance is player voice muted the specified playerID.
	/// </summary>
	/// <param name="playerID">Player I.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsPlayerVoiceMuted(string playerID) => false;

	/// <summary>
	/// Determines whether this instance is voice muted the specified playerID.
	/// </summary>
	/// <param name="playerID">Player I.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsVoiceMuted(string playerID) => false;

	/// <summary>
	/// Determines whether this instance is speaking the specified cloudID.
	/// </summary>
	/// <param name="cloudID">Cloud I.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsSpeaking(string cloudID) => false;

	/// <summary>
	/// Join the voice chat channels.
	/// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void JoinChannels() { }

	/// <summary>
	/// Mute the specified playerID, can optionally be broadcast to the other participants.
	/// </summary>
	/// <param name="playerID">Player I.</param>
	/// <param name="mute">Mute.</param>
	/// <param name="broadcast">Broadcast.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MuteVoice(string playerID, bool mute, bool broadcast = true) { }

	/// <summary>
	/// Sends the text message.
	/// </summary>
	/// <param name="message">Message.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SendTextMessage(string message) { }

	/// <summary>
	/// Mute yourself.
	/// </summary>
	/// <param name="state">State.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MuteSelf(bool state) { }

	/// <summary>
	/// Mute all.
	/// </summary>
	/// <param name="state">State.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MuteAll(bool state) { }

	/// <summary>
	/// Dispose this instance.
	/// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose() { }

	/// <summary>
	/// Leaves the channels.
	/// </summary>
	/// <returns>The channels.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Task LeaveChannels()    => Task.CompletedTask;

	/// <summary>
	/// Determines whether this instance push to talk pressed the specified value.
	/// </summary>
	/// <param name="value">If set to <c>true</c> value.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void PushToTalkPressed(bool value) { }

	/// <summary>
	/// Determines whether this instance is microphone muted the specified cloudID.
	/// </summary>
	/// <param name="cloudID">Cloud I.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsMicrophoneMuted(string cloudID) => false;
}
