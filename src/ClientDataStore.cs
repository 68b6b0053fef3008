using Photon.Pun;

/// <summary>
/// What the client knows of the round it plays.
/// </summary>
public class ClientDataStore
{
    public static ClientDataStore Instance { get; } = new ClientDataStore();

    public RoundInfo RoundData { get; } = new RoundInfo();

    /// <summary>
    /// The round's room as this client sees it.
    /// </summary>
    public class RoundInfo
    {
        /// <summary>
        /// A private round's room is left out of the room list.
        /// </summary>
        public bool IsPrivateGame => PhotonNetwork.CurrentRoom != null && !PhotonNetwork.CurrentRoom.IsVisible;
    }
}
