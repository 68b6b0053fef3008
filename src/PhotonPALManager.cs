using Photon.Pun;
using Photon.Realtime;
using UnityEngine;

/// <summary>
/// Holds this machine's Photon client once networking has started.
/// </summary>
public class PhotonPALManager : MonoBehaviour
{
    /// <summary>
    /// Null until the manager has started.
    /// </summary>
    public static LoadBalancingClient localClient;

    public void Awake()
    {
        localClient = PhotonNetwork.NetworkingClient;
    }

    public void OnDestroy()
    {
        if (localClient == PhotonNetwork.NetworkingClient)
            localClient = null;
    }
}
