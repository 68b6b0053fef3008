/*
 * Adapts the Vivox voice and text service to IVoipService. It tracks connection status, the joined
 * audio and text channels, per-channel participant maps and per-player mute state, and raises the
 * interface events. Participant callbacks keep channelUsers keyed by player id with the "player."
 * prefix removed and pass volume and speaker changes on to vivoxPhoton. JoinChannels and
 * LeaveChannels move the player between channels, while Reconnect, OnLoggedIn and Recovered drive
 * the recovery states and the FMODMixMaster indicator. Per-player muting goes through MuteVoice,
 * which sets the volume, the Vivox local mute and _playerBlockStates together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Photon.Pun;
using Unity.Services.Vivox;
using UnityEngine;
using UnityEngine.Profiling;
using SYSALIN.Profile;
using Player = VoicePlayer;

public partial class VivoxAdapter : IVoipService, IDisposable
{
	/// <summary>
	/// Writing this field directly does not raise OnConnectionStateChanged; only the Status setter
	/// raises it.
	/// </summary>
	public IVoipService.VoiceChatConnectionState connectionState;

	public IVoipService.VoiceChatConnectionState Status
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("VivoxAdapter - Status - get");
				{
					return connectionState;
				}
			}
			finally
			{
				Profiler.EndSample();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			try
			{
				Profiler.BeginSample("VivoxAdapter - Status - set");
				{
					// The event fires on every assignment, including one that repeats the current
					// state.
					connectionState = value;
					if (OnConnectionStateChanged != null)
						OnConnectionStateChanged(value);
				}
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	public event Action<IVoipService.VoiceChatConnectionState> OnConnectionStateChanged;
	public event Action<string, bool> OnSpeechDetected;
	public event Action<string, bool> OnMuteChanged;
	public event Action<bool> OnSelfMuteChanged;
	public event Action<string, string> OnMessageReceived;
	public event Action OnLeaveCahnnels;
	public event Action<string> OnPlayerJoined;
	public event Action<string> OnPlayerLeft;
	public event Action<string, bool> OnMicrophoneMuteChanged;

	/// <summary>
	/// Passed to vivoxPhoton.SetVoiceVolume for a muted player. MuteVoice and MuteEvaluate pass 10
	/// for an unmuted one.
	/// </summary>
	public const int MUTE_VOLUME = -50;

	/// <summary>
	/// Maps a channel name to a two-way map between a player id without its "player." prefix and
	/// that player's participant.
	/// </summary>
	public Dictionary<string, TwoWayDictionary<string, VivoxParticipant>> channelUsers = new Dictionary<string, TwoWayDictionary<string, VivoxParticipant>>();

	public int inputVolume;
	public string joinedAudioChannel;
	public string textChannel;
	public VivoxSettingsApplier settings;
	public VivoxPhotonApplier vivoxPhoton;
	public bool mutedSelf;
	public bool mutedTransition;
	public VolumeSettings.VoiceActivationMethod activationMethod;
	public bool wasOutputMuted;
	public bool wasInputMuted;
	public Dictionary<string, bool> wereMutedPlayerStates = new();
	public bool Reconnecting;
	/// <summary>
	/// Maps a player id to the mute or block state last stored for it. MuteVoice compares against
	/// this to decide whether OnMuteChanged fires.
	/// </summary>
	public Dictionary<string, bool> _playerBlockStates = new Dictionary<string, bool>();
	public bool IsMutedSelf
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("VivoxAdapter - IsMutedSelf - get");
				return mutedSelf;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	public Task<bool> ChatEnabled
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("VivoxAdapter - ChatEnabled - get");
				// Each read calls dataBlockCommunication again and returns its task.
				return PlayerProfileModel.dataBlockCommunication();
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	public string AudioChannel
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		get
		{
			try
			{
				Profiler.BeginSample("VivoxAdapter - AudioChannel - get");
				return joinedAudioChannel;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		set
		{
			try
			{
				Profiler.BeginSample("VivoxAdapter - AudioChannel - set");
				joinedAudioChannel = value;
			}
			finally
			{
				Profiler.EndSample();
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPlayerProfileInitialized()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - OnPlayerProfileInitialized");
			inputVolume = EffectiveApplication.Settings.Audio.Volume.MicrophoneVolume;
			Measurements.OnLobbyJoined();
			// Channels are joined here only while the room is connected. CheckRoom applies the
			// same condition when the room changes later.
			if (RoomConnection.Instance.Status == RoomConnection.ConnectionStatus.Connected)
				JoinChannels();
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Recovering()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - Recovering");
			MonoSingleton<FMODMixMaster>.Instance.ShowIndicator();
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void LeftChannel(string channel)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - LeftChannel");
			RemoveChannel(channel);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void JoinedChannel(string channel)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - JoinedChannel");
			// A second join for the same channel is ignored, so history is requested once per
			// entry. The request covers the last day up to ten seconds ahead, and its task is not
			// awaited.
			if (channelUsers.ContainsKey(channel))
				return;
			channelUsers.Add(channel, new TwoWayDictionary<string, VivoxParticipant>());
			VivoxService.Instance.GetChannelTextMessageHistoryAsync(channel, 100, new ChatHistoryQueryOptions
			{
				TimeStart = DateTime.UtcNow.AddDays(-1.0),
				TimeEnd = DateTime.UtcNow.AddSeconds(10.0)
			});
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void RemoveParticipant(VivoxParticipant participant)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - RemoveParticipant");
			// The entry is created first so the indexer on the next line cannot throw
			// KeyNotFoundException. The other participant callbacks follow the same pattern.
			if (!channelUsers.ContainsKey(participant.ChannelName))
				channelUsers.Add(participant.ChannelName, new TwoWayDictionary<string, VivoxParticipant>());
			if (!channelUsers[participant.ChannelName].ContainsValue(participant))
				return;
			// "player.".Length is 7, so a PlayerId of "player.abc" gives the key "abc". An id
			// shorter than the prefix makes Substring throw.
			string key = participant.PlayerId.Substring("player.".Length);
			channelUsers[participant.ChannelName].Remove(key, participant);
			// The map entry is removed for any channel. OnPlayerLeft fires only for the local
			// player's audio channel, and the remote voice is removed only while Connected.
			if (participant.ChannelName != ThisPlayer.AudioChannel)
				return;
			if (this.OnPlayerLeft != null)
				this.OnPlayerLeft(key);
			if (Status != IVoipService.VoiceChatConnectionState.Connected)
				return;
			vivoxPhoton.RemoveRemoteVoice(key);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddParticipant(VivoxParticipant participant)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - AddParticipant");
			if (!channelUsers.ContainsKey(participant.ChannelName))
				channelUsers.Add(participant.ChannelName, new TwoWayDictionary<string, VivoxParticipant>());
			string key = participant.PlayerId.Substring("player.".Length);
			// The mute is applied before the duplicate check, so a blocked player is muted again
			// even when already listed.
			if (IsPlayerBlocked(key).Result)
				MuteVoice(key, mute: true);
			if (channelUsers[participant.ChannelName].ContainsValue(participant))
				return;
			channelUsers[participant.ChannelName].Add(key, participant);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void MuteEvaluate(VivoxParticipant participant)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - MuteEvaluate");
			if (!channelUsers.ContainsKey(participant.ChannelName))
				channelUsers.Add(participant.ChannelName, new TwoWayDictionary<string, VivoxParticipant>());
			// The volume is changed only for a tracked participant in the local player's audio
			// channel while Connected. A muted participant gets MUTE_VOLUME, any other 10.
			if (!channelUsers[participant.ChannelName].ContainsValue(participant) || !(participant.ChannelName == ThisPlayer.AudioChannel) || Status != IVoipService.VoiceChatConnectionState.Connected)
				return;
			vivoxPhoton.SetVoiceVolume(participant.PlayerId.Substring("player.".Length), participant.IsMuted ? MUTE_VOLUME : 10);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ParticipantSpeechDetected(VivoxParticipant participant)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - ParticipantSpeechDetected");
			if (!channelUsers.ContainsKey(participant.ChannelName))
				channelUsers.Add(participant.ChannelName, new TwoWayDictionary<string, VivoxParticipant>());
			if (!channelUsers[participant.ChannelName].ContainsValue(participant))
				return;
			// Unlike MuteEvaluate, this is not limited to the joined audio channel or to the
			// Connected state.
			vivoxPhoton.SetAvailableSpeaker(participant.ChannelName, participant.PlayerId.Substring("player.".Length));
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SpeechDetected(string player, bool state)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - SpeechDetected");
			if (this.OnSpeechDetected != null)
				this.OnSpeechDetected(player, state);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FireMessageReceivedEvent(VivoxMessage message)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - FireMessageReceivedEvent");
			if (this.OnMessageReceived != null)
				this.OnMessageReceived(message.SenderDisplayName, message.MessageText);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void FireMessageReceivedEvent(string senderID, string messageText)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - FireMessageReceivedEvent");
			if (this.OnMessageReceived != null)
				this.OnMessageReceived(senderID, messageText);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsVoiceMuted(string player)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - IsVoiceMuted");
			// The lookup goes through Vivox's active channels, not channelUsers. A null
			// joinedAudioChannel gives no participant.
			VivoxParticipant participant = GetParticipant(joinedAudioChannel, player);
			if (participant != null && participant.IsMuted)
				return true;
			// When ThisPlayer.GetForCloudID finds a player for this id, the local self-mute flag
			// also counts as muted.
			if (ThisPlayer.GetForCloudID(player) != null)
			{
				if (mutedSelf)
					return true;
			}
			return false;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsSpeaking(string player)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - IsSpeaking");
			VivoxParticipant participant = GetParticipant(joinedAudioChannel, player);
			if (participant != null)
				return participant.SpeechDetected;
			return false;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void MuteVoice(string playerID, bool mute, bool broadcast = true)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - MuteVoice");
			// The volume is set even when no participant is found, so the mute takes effect on the
			// vivoxPhoton side before the player appears in the channel.
			vivoxPhoton.SetVoiceVolume(playerID, mute ? MUTE_VOLUME : 10);
			string key = playerID;
			VivoxParticipant participant = GetParticipant(joinedAudioChannel, playerID);
			if (participant != null)
			{
				if (mute)
					participant.MutePlayerLocally();
				else
					participant.UnmutePlayerLocally();
			}
			bool wasMuted = false;
			// An id with no stored state counts as not muted, so a first call with mute true
			// raises OnMuteChanged and a first call with false does not.
			if (_playerBlockStates.ContainsKey(playerID))
				wasMuted = _playerBlockStates[playerID];
			// The previous value is read before it is overwritten. OnMuteChanged fires only when
			// the new state differs from the previous one.
			_playerBlockStates[playerID] = mute;
			if (this.OnMuteChanged != null && wasMuted != mute)
				this.OnMuteChanged(key, mute);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public VivoxParticipant GetParticipant(string channel, string playerID)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - GetParticipant");
			// Linear scan that compares against the full Vivox id, with the "player." prefix added
			// back to playerID.
			if (channel == null || !VivoxService.Instance.ActiveChannels.TryGetValue(channel, out var participants))
				return null;
			foreach (VivoxParticipant participant in participants)
			{
				if (participant.PlayerId == "player." + playerID)
					return participant;
			}
			return null;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SendTextMessage(string message)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - SendTextMessage");
			// The message is sent only when a text channel is joined. OnMessageReceived is raised
			// locally with the player's own nickname either way.
			if (textChannel != null)
				VivoxService.Instance.SendChannelTextMessageAsync(textChannel, message);
			if (this.OnMessageReceived != null)
				this.OnMessageReceived(PlayerProfileModel.GetPlayerNickname(), message);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void MuteSelf(bool state)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - MuteSelf");
			// Outside Connected, mutedSelf stays as it was, but OnSelfMuteChanged still fires with
			// that unchanged value.
			if (Status == IVoipService.VoiceChatConnectionState.Connected)
			{
				mutedSelf = state;
				// Muting sets the input volume to 0; unmuting restores the microphone volume read
				// in OnPlayerProfileInitialized.
				vivoxPhoton.SetInputVolume(mutedSelf ? 0 : inputVolume);
			}
			if (this.OnSelfMuteChanged != null)
				this.OnSelfMuteChanged(mutedSelf);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void MuteAll(bool state)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - MuteAll");
			// MuteAll(true) logs out of Vivox entirely. MuteAll(false) logs back in with the
			// nickname and text-to-speech off. Neither task is awaited.
			if (state)
			{
				VivoxService.Instance.LogoutAsync();
				return;
			}
			VivoxService.Instance.LoginAsync(new LoginOptions
			{
				DisplayName = PlayerProfileModel.GetPlayerNickname(),
				EnableTTS = false
			});
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsPlayerRegistered(string playerID)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - IsPlayerRegistered");
			// playerID is ignored, so every id counts as registered while Connected.
			return Status == IVoipService.VoiceChatConnectionState.Connected;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void JoinChannels()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - JoinChannels");
			// The task is discarded, so the delay runs alongside the rest of the join.
			_ = JoinChannelUnmuteDelay();
			textChannel = "nitw collect epic";
			Player player = ThisPlayer.TryGetPlayer();
			// The switch runs only when the player's audio channel differs from the joined one. It
			// sets Rejoin, leaves the old channel without waiting, then joins the new one.
			if (player != null && joinedAudioChannel != player.AudioChannel)
			{
				vivoxPhoton.Rejoin = true;
				if (joinedAudioChannel != null)
					_ = VivoxService.Instance.LeaveChannelAsync(joinedAudioChannel);
				joinedAudioChannel = ThisPlayer.AudioChannel;
				vivoxPhoton.InitJoinChannel(joinedAudioChannel);
				if (vivoxPhoton.playerIdToAudioSource != null)
				{
					vivoxPhoton.playerIdToAudioSource.Clear();
					// The audio source map is reset to hold only the local player's microphone.
					vivoxPhoton.playerIdToAudioSource[ThisPlayer.cloudID] = vivoxPhoton.mainPlayerMicrophone;
				}
				mutedSelf = false;
				VivoxService.Instance.JoinGroupChannelAsync(textChannel, ChatCapability.TextOnly);
				VivoxInputDevice defaultAudioInputDevice = VivoxService.Instance.AvailableInputDevices.FirstOrDefault();
				VivoxService.Instance.SetInputDeviceAsync(defaultAudioInputDevice);
			}
			// Recovering shows the indicator. Disconnected initialises vivoxPhoton and becomes
			// Connected, raising the state event. Recovered hides the indicator. Connected changes
			// nothing here.
			if (Status != IVoipService.VoiceChatConnectionState.Recovering)
			{
				if (Status != IVoipService.VoiceChatConnectionState.Disconnected)
				{
					if (Status != IVoipService.VoiceChatConnectionState.Recovered)
						return;
					MonoSingleton<FMODMixMaster>.Instance.HideIndicator();
				}
				else
				{
					vivoxPhoton.Init();
					Status = IVoipService.VoiceChatConnectionState.Connected;
				}
			}
			else
			{
				MonoSingleton<FMODMixMaster>.Instance.ShowIndicator();
			}
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CheckRoom()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - CheckRoom");
			// Nothing happens during a transition or while the room is disconnected, and a rejoin
			// happens only when the audio channel has changed.
			if (RoomConnection.Instance.Status != RoomConnection.ConnectionStatus.Connected || EffectiveApplication.IsTransitioning)
				return;
			string audioChannel = ThisPlayer.AudioChannel;
			if (audioChannel == joinedAudioChannel)
				return;
			// LeaveChannels does its work before returning an already completed task, so
			// joinedAudioChannel is null when JoinChannels compares it, and the channel switch
			// always runs.
			_ = LeaveChannels();
			JoinChannels();
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Task LeaveChannels()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - LeaveChannels");
			if (joinedAudioChannel != null)
			{
				// OnLeaveCahnnels fires before anything is torn down. The local player's stored
				// mute state is reset to unmuted before the channel is left.
				if (this.OnLeaveCahnnels != null)
					this.OnLeaveCahnnels();
				vivoxPhoton.UnintJoinChannel(joinedAudioChannel);
				string cloudID = ThisPlayer.cloudID;
				if (cloudID != null)
					MuteVoice(cloudID, mute: false);
				VivoxService.Instance.LeaveChannelAsync(joinedAudioChannel);
				joinedAudioChannel = null;
				vivoxPhoton.Reset();
			}
			if (textChannel != null)
			{
				VivoxService.Instance.LeaveChannelAsync(textChannel);
				textChannel = null;
			}
			// Cleared whether or not any channel was joined.
			channelUsers.Clear();
			return Task.CompletedTask;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PushToTalkPressed(bool value)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - PushToTalkPressed");
			// Pressing unmutes and releasing mutes. Other activation methods ignore the key.
			if (activationMethod == VolumeSettings.VoiceActivationMethod.PushToTalk)
				MuteSelf(!value);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetActivationMethod(VolumeSettings.VoiceActivationMethod activationMethod)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - SetActivationMethod");
			this.activationMethod = activationMethod;
			vivoxPhoton.transmitter.ActivationMethod = this.activationMethod;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void MuteByVolume(bool state)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - MuteByVolume");
			mutedTransition = state;
			// Entering a transition remembers the input mute and whether any player was muted,
			// then mutes everything. Leaving first raises OnSelfMuteChanged(true), then restores
			// only what was not muted before.
			if (mutedTransition)
			{
				wasInputMuted = mutedSelf;
				if (!mutedSelf)
					MuteSelf(state: true);
				// A single muted audio source is enough to make wasOutputMuted true. In that case
				// UnmuteAll is skipped when the transition ends, and every source stays muted.
				wasOutputMuted = vivoxPhoton.playerIdToAudioSource.Any(pair => pair.Value != null && pair.Value.mute);
				vivoxPhoton.MuteAll();
			}
			else
			{
				if (this.OnSelfMuteChanged != null)
					this.OnSelfMuteChanged(true);
				if (!wasInputMuted)
					MuteSelf(state: false);
				if (!wasOutputMuted)
					vivoxPhoton.UnmuteAll();
			}
			// Overwrites whatever MuteSelf set, so mutedSelf stays set during the transition and
			// returns to its state from before the transition when it ends.
			mutedSelf = mutedTransition || wasInputMuted;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public bool IsMicrophoneMuted(string cloudID)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - IsMicrophoneMuted");
			// Always false, for any cloudID.
			return false;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnGameFadeOut()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - OnGameFadeOut");
			// The returned task is ignored; the work is already done when LeaveChannels returns.
			LeaveChannels();
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnGameFadeIn()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - OnGameFadeIn");
			JoinChannels();
			vivoxPhoton.OverwritePEditorOutputValue = false;
			vivoxPhoton.DryFaderFMODOverwrite = false;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public async void Reconnect()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - Reconnect");
			// Set before leaving, so the OnLoggedIn that follows this login acts instead of
			// returning early.
			Reconnecting = true;
			Debug.Log("Reconnecting ....");
			MonoSingleton<FMODMixMaster>.Instance.ShowIndicator();
			Debug.Log("LeaveChannels status: " + Status);
			await LeaveChannels();
			Debug.Log("LeaveChannels completed status: " + Status);
			await VivoxService.Instance.LoginAsync(new LoginOptions
			{
				DisplayName = PlayerProfileModel.GetPlayerNickname(),
				EnableTTS = false
			});
			Debug.Log("Reconnect Login... completed");
			JoinChannels();
			Debug.Log("Reconnect join channels...completed");
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnLoggedIn()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - OnLoggedIn");
			// Only a login that follows Reconnect is handled. The flag is cleared either way.
			if (!Reconnecting)
				return;
			Reconnecting = false;
			if (Status == IVoipService.VoiceChatConnectionState.Recovering)
			{
				RoomConnection.Instance.RoomProperties.Clear();
				Player player = ThisPlayer.TryGetPlayer();
				// Stores the local actor number under the channel key that vivoxPhoton builds from
				// the player's audio channel, or from an empty string when there is no player.
				RoomConnection.Instance.TrySetRoomProperty(vivoxPhoton.JoinChannelName(player?.AudioChannel ?? ""), PhotonNetwork.LocalPlayer.ActorNumber);
				JoinChannels();
			}
			Reconnecting = false;
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Recovered()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - Recovered");
			// The state change raises OnConnectionStateChanged. A later JoinChannels in this state
			// hides the indicator again.
			Status = IVoipService.VoiceChatConnectionState.Recovered;
			Reconnecting = false;
			vivoxPhoton.Restarted();
			MonoSingleton<FMODMixMaster>.Instance.HideIndicator();
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Dispose()
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - Dispose");
			vivoxPhoton.CancelInvokes();
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPlayerBlockUpdate(string playFabID, bool blocked)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - OnPlayerBlockUpdate");
			Player player = ThisPlayer.TryGetPlayer();
			// An update for the local player is ignored once _playerBlockStates holds an entry for
			// the profile id.
			if (player != null && player.cloudID == playFabID && _playerBlockStates.ContainsKey(PlayerProfileModel.instance.id.Value))
				return;
			// The state is stored before branching, so the ContainsKey test below is always true.
			// An unblock always reaches SetPlayerBlocked. BlockBasedOnPermissions runs only for a
			// block while communication is enabled, and there it reads back true and mutes.
			_playerBlockStates[playFabID] = blocked;
			if (!CoreSettings.Communication && blocked)
				MuteVoice(playFabID, mute: true);
			else if (!blocked && _playerBlockStates.ContainsKey(playFabID))
				SetPlayerBlocked(playFabID, blocked);
			else
				BlockBasedOnPermissions(playFabID);
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void BlockBasedOnPermissions(string cloudID)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - BlockBasedOnPermissions");
			Debug.Log("BlockBasedOnPermissions " + cloudID);
			Player p = ThisPlayer.TryGetPlayer();
			if (p != null)
			{
				if (p.cloudID == cloudID)
					return;
				// The profile's listen permission sets the default, and a stored state for this id
				// overrides it. The local player is never muted here.
				bool mute = !PlayerProfileModel.GetPlayerProfile().dataBlockCanListenMicrophone;
				if (_playerBlockStates.ContainsKey(cloudID))
					mute = _playerBlockStates[cloudID];
				MuteVoice(cloudID, mute);
			}
		}
		finally
		{
			Profiler.EndSample();
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetPlayerBlocked(string cloudID, bool block)
	{
		try
		{
			Profiler.BeginSample("VivoxAdapter - SetPlayerBlocked");
			// Unblocking with listen permission goes through BlockBasedOnPermissions, which uses
			// the stored state. Called from OnPlayerBlockUpdate, that stored state is false, so
			// both unblock paths unmute.
			if (block)
				MuteVoice(cloudID, mute: true);
			else if (PlayerProfileModel.GetPlayerProfile().dataBlockCanListenMicrophone)
				BlockBasedOnPermissions(cloudID);
			else
				MuteVoice(cloudID, mute: false);
		}
		finally
		{
			Profiler.EndSample();
		}
	}
}
