using System;

/// <summary>
/// The voice chat as the tally screen uses it: speech reports by cloud ID and muting one player
/// locally, through the running VivoxAdapter.
/// </summary>
public class VivoxManager
{
    private static VivoxManager _instance;

    /// <summary>
    /// Raised with a player's cloud ID when they start (true) or stop (false) speaking.
    /// </summary>
    public static event Action<string, bool> OnSpeechDetectedEvent;

    /// <summary>
    /// The manager of the running voice adapter; null while voice chat has not started.
    /// </summary>
    public static VivoxManager Instance
    {
        get
        {
            VivoxAdapter adapter = VoipBoostrap.Instance != null ? VoipBoostrap.Instance.adapter : null;
            if (adapter == null)
                return null;
            if (_instance == null || _instance.Adapter != adapter)
                _instance = new VivoxManager(adapter);
            return _instance;
        }
    }

    public readonly VivoxAdapter Adapter;

    private VivoxManager(VivoxAdapter adapter)
    {
        Adapter = adapter;
        adapter.OnSpeechDetected += RaiseSpeechDetected;
    }

    public static void RaiseSpeechDetected(string cloudID, bool speaking)
    {
        OnSpeechDetectedEvent?.Invoke(cloudID, speaking);
    }

    /// <summary>
    /// Mutes or unmutes the player for this client only.
    /// </summary>
    public void LocallySetMutedOrUnmutedIndividualPlayer(string cloudID, bool muted)
    {
        if (!string.IsNullOrEmpty(cloudID))
            Adapter.MuteVoice(cloudID, muted);
    }
}
