/// <summary>
/// The game's hold on the Vivox voice service; Instance is the one the game uses.
/// </summary>
public partial class VivoxCore
{
    public static VivoxCore Instance { get; } = new VivoxCore();

    /// <summary>
    /// Whether voice traffic may go over the network; off until enabled.
    /// </summary>
    public bool IsNetworkingEnabled { get; private set; }

    /// <summary>
    /// Lets voice traffic go over the network again, for instance after a dropped connection.
    /// </summary>
    public void EnableNetworking()
    {
        IsNetworkingEnabled = true;
    }
}
