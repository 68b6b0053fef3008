/// <summary>
/// The game's voice chat as the game flow sees it.
/// </summary>
public class VivoxSingleton
{
    public static VivoxSingleton Instance { get; } = new VivoxSingleton();

    /// <summary>
    /// On joining a room: when the settings turn voice chat on, lets its traffic go over the
    /// network.
    /// </summary>
    public void CheckVivoxSettingsOnRoomJoined()
    {
        if (RuntimeSettings.VivoxEnabled && !VivoxCore.Instance.IsNetworkingEnabled)
        {
            VivoxCore.Instance.EnableNetworking();
        }
    }
}
