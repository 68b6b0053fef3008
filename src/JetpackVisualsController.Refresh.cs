using Photon.Pun;

public partial class JetpackVisualsController
{
    /// <summary>
    /// Set when the visuals no longer match the player's customisation and must be set up again.
    /// </summary>
    public bool RequiresRefresh;

    /// <summary>
    /// Sets the visuals up from their player's data, the local player's when none is set.
    /// </summary>
    public void Initialize()
    {
        LoadPlayerData(player ?? PhotonNetwork.LocalPlayer);
    }
}
