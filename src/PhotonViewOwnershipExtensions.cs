using Photon.Pun;

/// <summary>
/// Ownership questions asked of a PhotonView.
/// </summary>
public static class PhotonViewOwnershipExtensions
{
    /// <summary>
    /// Whether this client owns the view, as its locally kept ownership says (no round trip).
    /// </summary>
    public static bool HasCachedOwnership(this PhotonView view)
    {
        return view != null && view.IsMine;
    }
}
