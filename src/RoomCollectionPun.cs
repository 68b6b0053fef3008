using Photon.Pun;
using UnityEngine;

/// <summary>
/// Automatically syncs the RoomCollection between master client and all
/// other clients.
/// </summary>
public class RoomCollectionPun : MonoBehaviourPunSync
{
    [SerializeField]
    public Gameplay.Atmosphere.RoomCollection roomCollection;

    public void Reset()
    {
        roomCollection = GetComponent<Gameplay.Atmosphere.RoomCollection>();
    }

    /// <summary>
    /// Only the enabled flag is synced; ReadData must read the same single bool in the same order.
    /// </summary>
    public override void WriteData(PhotonStream stream, bool requestFullSync)
    {
        stream.SendNext(roomCollection.IsEnabled);
    }

    public override void ReadData(PhotonStream stream, double sendTime)
    {
        roomCollection.IsEnabled = (bool)stream.ReceiveNext();
    }
}
