using Photon.Pun;

/// <summary>
/// An ability synced over Photon: it writes and reads its state on a stream, runs remote update and
/// fixed-update steps, and reports ShouldWrite and IsActive.
/// </summary>
public interface ISyncAbility
{
    public void WriteData(PhotonStream stream);

    public void ReadData(PhotonStream stream);

    public bool ShouldWrite { get; }

    public bool IsActive { get; }

    public void RemoteUpdate();

    public void RemoteFixedUpdate();
}
