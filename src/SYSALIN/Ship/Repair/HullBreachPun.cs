using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.Repair
{
    public class HullBreachPun : MonoBehaviourPun
    {
        [SerializeField]
        public HullBreach hullBreach;

        public void Reset()
        {
            if(PhotonNetwork.InRoom == false)
            {
                return;
            }

            if (photonView.IsMine)
            {
                RepairBreach();
            }
            else
            {
                photonView.RPC(nameof(RepairBreachInternal), RpcTarget.MasterClient);
            }
        }

        public void RepairBreach()
        {
            if(PhotonNetwork.InRoom == false)
            {
                return;
            }

            if (photonView.IsMine == false)
            {
                return;
            }
            
            photonView.RPC(nameof(RepairBreachInternal), RpcTarget.Others);
        }

        [PunRPC]
        public void RepairBreachInternal()
        {
            if (this.hullBreach == null)
            {
                return;
            }
            
            this.hullBreach.State = BreachState.NoBreach;
        }
        
        [PunRPC]
        public void NotifyCondition(BreachCondition breachCondition)
        {
            hullBreach.SetCondition(breachCondition);
        }
    }
}
