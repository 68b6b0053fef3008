/*
 * Photon companion for a HullBreach. Its RPCs let the owning client push breach conditions and
 * repairs to other players, and it holds the ore cost of one repair, with and without the upgrade.
 */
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
            // Outside a Photon room it does nothing.
            if(PhotonNetwork.InRoom == false)
            {
                return;
            }

            // The owner repairs directly; any other client asks the master client to run
            // RepairBreachInternal.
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

            // Only the owning client broadcasts.
            if (photonView.IsMine == false)
            {
                return;
            }
            
            // Goes to Others only, so the owner's own HullBreach state is not changed by this
            // call.
            photonView.RPC(nameof(RepairBreachInternal), RpcTarget.Others);
        }

        [PunRPC]
        public void RepairBreachInternal()
        {
            if (this.hullBreach == null)
            {
                return;
            }
            
            // Setting State directly skips SetCondition, so the plate animation is not reset and
            // Repaired is not raised.
            this.hullBreach.State = BreachState.NoBreach;
        }
        
        /// <summary>
        /// Circline ore that one repair takes, without and with the ore upgrade.
        /// </summary>
        [SerializeField] public int circuteOreRequired = 2;
        [SerializeField] public int circuteOreRequiredUpgraded = 1;

        /// <summary>
        /// Set when the local crew owns the circline ore upgrade.
        /// </summary>
        [SerializeField] public bool localCircuteOreUpgraded;

        /// <summary>
        /// The players' ship this breach belongs to: the one it sits in, else the local players'.
        /// </summary>
        public PlayerControlledShip CurrentPlayerShip
        {
            get
            {
                var ship = GetComponentInParent<PlayerControlledShip>();
                // Unity's overloaded != also treats a destroyed ship as absent, which falls back
                // to the local players' ship.
                return ship != null ? ship : PlayerControlledShip.LocalPlayerShip;
            }
        }

        /// <summary>
        /// True when the breach is aboard a players' ship, where the crew can reach it.
        /// </summary>
        public bool IsShuttleInSpaceHangarBay()
        {
            var ship = CurrentPlayerShip;
            // IsChildOf also returns true for the ship's own transform.
            return ship != null && transform.IsChildOf(ship.transform);
        }

        public bool GetLocalCircuteOreUpgraded()
        {
            return localCircuteOreUpgraded;
        }

        public int GetCirculeOreRequired(bool upgraded)
        {
            // Uses the argument, not localCircuteOreUpgraded; with the defaults, true gives 1 and
            // false gives 2.
            return upgraded ? circuteOreRequiredUpgraded : circuteOreRequired;
        }

        [PunRPC]
        public void NotifyCondition(BreachCondition breachCondition)
        {
            hullBreach.SetCondition(breachCondition);
        }
    }
}
