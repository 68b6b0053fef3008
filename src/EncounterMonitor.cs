using Photon.Pun;
using UnityEngine;

/// <summary>
/// Keeps watch over the random encounters of the running session: the master client decides
/// them, drawing from the random streams of its RngCoordinator.
/// </summary>
public class EncounterMonitor : MonoBehaviour
{
    public static EncounterMonitor Instance { get; private set; }

    public EncounterRngCoordinator RngCoordinator = new EncounterRngCoordinator();

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// True on the client that decides encounters (the master client).
    /// </summary>
    public bool IsServer()
    {
        return PhotonNetwork.IsMasterClient;
    }
}
