using System;
using System.Collections.Generic;

/// <summary>
/// The voice chat state of each player in the lobby, by cloud ID, and its changes.
/// </summary>
public class CloudVoipManager
{
    private static CloudVoipManager _instance;

    public static CloudVoipManager Instance => _instance ??= new CloudVoipManager();

    public readonly CloudUserStateTable CloudUserStates = new CloudUserStateTable();

    /// <summary>
    /// A player's microphone was muted (true) or unmuted by them.
    /// </summary>
    public event Action<string, bool> MicrophoneMuteChanged;

    /// <summary>
    /// A player's voice became heard (true) or not for this client.
    /// </summary>
    public event Action<string, bool> MuteStateChanged;

    public event Action<string> Joined;

    public bool MasterMuted { get; private set; }

    public void SetMicState(string cloudID, RawMicChatState state)
    {
        CloudUserStates[cloudID].MicState = state;
        MicrophoneMuteChanged?.Invoke(cloudID, state == RawMicChatState.Muted);
        MuteStateChanged?.Invoke(cloudID, state == RawMicChatState.Unmuted);
    }

    public void PlayerJoined(string cloudID) => Joined?.Invoke(cloudID);

    /// <summary>
    /// Mutes the voices when nobody else is left to hear.
    /// </summary>
    public void SetMasterMute()
    {
        MasterMuted = CloudUserStates.Count <= 1;
    }

    /// <summary>
    /// The voice state of one player.
    /// </summary>
    public class CloudUserState
    {
        public RawMicChatState MicState = RawMicChatState.Muted;
    }

    /// <summary>
    /// The players' states; a player not seen yet reads as muted.
    /// </summary>
    public class CloudUserStateTable
    {
        private readonly Dictionary<string, CloudUserState> states = new Dictionary<string, CloudUserState>();

        public int Count => states.Count;

        public CloudUserState this[string cloudID]
        {
            get
            {
                string key = cloudID ?? string.Empty;
                if (!states.TryGetValue(key, out CloudUserState state))
                    states[key] = state = new CloudUserState();
                return state;
            }
        }
    }
}

/// <summary>
/// A microphone as the voice service reports it.
/// </summary>
public enum RawMicChatState
{
    Muted,
    Unmuted
}
