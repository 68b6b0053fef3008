/*
 * Respawn raises OnDeath locally on this object, then an RPC to all clients, sender included,
 * raises OnRespawn on each. Awake finds the PhotonView in the parents.
 */
using Opsive.Shared.Events;
using Photon.Pun;
using UnityEngine;

public class CustomPunRespawnMonitor : MonoBehaviour
{
    public PhotonView _photonView;
    
    public void Awake()
    {
        _photonView = GetComponentInParent<PhotonView>();
    }
    
    public void Respawn()
    {
        EventHandler.ExecuteEvent<bool>(this.gameObject, "OnDeath", true);
        this._photonView.RPC("RespawnRPC", RpcTarget.All);
    }

    [PunRPC]
    public void RespawnRPC()
    {
        EventHandler.ExecuteEvent(this.gameObject, "OnRespawn", (object) true);
    }
}
