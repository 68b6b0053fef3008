using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;

public partial class TallyScreenUIController : IInRoomCallbacks
{
    /// <summary>
    /// The count the tally's leave countdown starts from (UpdateCountdown lowers it once a second).
    /// </summary>
    public int LeaveCountdown = 30;

    /// <summary>
    /// Set once the room's game has ended and the tally is being left.
    /// </summary>
    public bool _leaving;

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

    public void OnEnable()
    {
        PhotonNetwork.AddCallbackTarget(this);
    }

    public void OnDisable()
    {
        PhotonNetwork.RemoveCallbackTarget(this);
    }

    /// <summary>
    /// When the countdown has run out ("gameEnded"), the tally is finished as its return button
    /// finishes it, once.
    /// </summary>
    public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
    {
        if (_leaving || !(propertiesThatChanged["gameEnded"] is bool ended && ended))
            return;
        _leaving = true;
        OnFinishClicked();
    }

    public void OnPlayerEnteredRoom(Player newPlayer)
    {
    }

    public void OnPlayerLeftRoom(Player otherPlayer)
    {
    }

    public void OnPlayerPropertiesUpdate(Player targetPlayer, Hashtable changedProps)
    {
    }

    public void OnMasterClientSwitched(Player newMasterClient)
    {
    }
}
