using System;
using Photon.Pun;

/// <summary>
/// This client's state with the game's cloud services: its network ID, and refreshes run while
/// it is up.
/// </summary>
public class CloudState
{
    private static CloudState _instance;

    public static CloudState Instance => _instance ??= new CloudState();

    public int Refreshes { get; private set; }

    /// <summary>
    /// Runs the refresh.
    /// </summary>
    public void AttemptRefresh(Action refresh)
    {
        if (refresh == null)
            return;
        Refreshes++;
        refresh();
    }

    public string GetMyNetworkId() => PhotonNetwork.LocalPlayer?.UserId ?? string.Empty;
}
