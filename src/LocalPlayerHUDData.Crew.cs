using Photon.Pun;

/// <summary>
/// LocalPlayerHUDData's crew side: whether the local player leads the crew, the red alert and
/// whether the others are muted.
/// </summary>
public partial class LocalPlayerHUDData
{
    public EventVariable<bool> RedAlertState = new EventVariable<bool>();

    /// <summary>
    /// Where the player's air comes from: "atmosphere", or "jetpack" while breathing from the
    /// jetpack's tank.
    /// </summary>
    public class OxygenExposure
    {
        public string State = "atmosphere";
    }

    public OxygenExposure ExposureState = new OxygenExposure();

    /// <summary>
    /// Whether the local player has muted the other players.
    /// </summary>
    public EventVariable<bool> MuteOthers = new EventVariable<bool>();

    /// <summary>
    /// The captain is the room's master client: sets IsLeader to whether that is the local player.
    /// </summary>
    public void CheckIsCaptain()
    {
        IsLeader ??= new EventVariable<bool>();
        IsLeader.SendEvent(PhotonNetwork.IsMasterClient);
    }
}
