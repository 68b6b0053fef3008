/// <summary>
/// Something seen over the network through a photon view; IsMine tells that this machine owns it.
/// </summary>
public interface IPhotonViewable
{
    bool IsMine { get; }
}
