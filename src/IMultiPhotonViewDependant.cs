using System.Collections.Generic;
using Photon.Pun;

/// <summary>
/// An object that depends on extra PhotonViews, which it lists.
/// </summary>
public interface IMultiPhotonViewDependant
{
    public List<PhotonView> ExtraPhotonViews { get; }
}
