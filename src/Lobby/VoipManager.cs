/// <summary>
/// The local microphone in the lobby: muted or not, and whether the host's clip setting mutes it.
/// </summary>
public partial class VoipManager
{
    private static VoipManager _instance;

    public static VoipManager Instance => _instance ??= new VoipManager();

    public bool Muted { get; private set; }

    /// <summary>
    /// Whether joining a host's lobby starts the microphone muted.
    /// </summary>
    public bool CanClipHost;

    /// <summary>
    /// Flips the mute, through the running voice adapter when there is one.
    /// </summary>
    public void ChangeMute()
    {
        Muted = !Muted;
        VivoxManager.Instance?.Adapter.MuteSelf(Muted);
    }
}
