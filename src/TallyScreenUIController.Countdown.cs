using ExitGames.Client.Photon;
using Photon.Pun;

public partial class TallyScreenUIController
{
    /// <summary>
    /// The count the tally's leave countdown starts from (UpdateCountdown lowers it once a frame).
    /// </summary>
    public int LeaveCountdown = 1800;

    /// <summary>
    /// The master client that holds the tally starts the room's leave countdown, unless it runs
    /// already.
    /// </summary>
    public void Awake()
    {
        if (PhotonNetwork.IsMasterClient && PhotonNetwork.CurrentRoom != null && MasterManager.IsNetworkAuthority(gameObject)
            && !PhotonNetwork.CurrentRoom.CustomProperties.ContainsKey("countdown"))
        {
            PhotonNetwork.CurrentRoom.SetCustomProperties(new Hashtable { { "countdown", LeaveCountdown } });
        }
    }
}
