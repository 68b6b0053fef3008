using Photon.Pun;

/// <summary>
/// The game's photon view; <see cref="group"/> is the interest group it syncs in.
/// </summary>
public class CGPhotonView : PhotonView
{
    public byte group
    {
        get => Group;
        set => Group = value;
    }
}
