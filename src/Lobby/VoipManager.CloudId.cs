using Photon.Pun;

/// <summary>
/// VoipManager's cloud id: the voice service's id of the local player.
/// </summary>
public partial class VoipManager
{
    /// <summary>
    /// The local player's cloud id, as the voice service names players (their Photon user id);
    /// empty when there is no local player.
    /// </summary>
    public string cloudID => VoipService.PlayerToCloudID(PhotonNetwork.LocalPlayer);
}
