using Photon.Pun;
using UnityEngine;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// What the ship's void drive and helm ask of the jump system: the one system of the scene,
    /// the current stage of the jump and the networked start of void travel.
    /// </summary>
    public partial class VoidJumpSystem
    {
        private static VoidJumpSystem _instance;

        /// <summary>
        /// The jump system of the local player's ship (the scene holds one).
        /// </summary>
        public static VoidJumpSystem LocalInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<VoidJumpSystem>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The jump system every client shares, the one RPCs about the jump go through.
        /// </summary>
        public static VoidJumpSystem GlobalInstance => LocalInstance;

        public PhotonView PV => photonView;

        public VoidJumpState CurrentState => activeState;

        public bool IsChargingState => activeState?.StateKind == VoidJumpStateKind.Engaging;

        /// <summary>
        /// True from the engines engaging until the ship has arrived and the jump system is idle
        /// again.
        /// </summary>
        public bool IsJumpInProgress => activeState != null && activeState.StateKind != VoidJumpStateKind.Inactive;

        /// <summary>
        /// Holding in a sector, or at the exit of the void, where the drive may charge for the
        /// next jump.
        /// </summary>
        public bool IsOnExitHoldState => activeState?.StateKind is VoidJumpStateKind.Inactive or VoidJumpStateKind.ExitHold;

        /// <summary>
        /// Homing in on the destination at the end of the void travel.
        /// </summary>
        public bool IsOnJumpHomingState => activeState?.StateKind == VoidJumpStateKind.Approaching;

        public bool IsInVoid()
        {
            return activeState?.StateKind is VoidJumpStateKind.Void or VoidJumpStateKind.Autopilot
                or VoidJumpStateKind.Approaching or VoidJumpStateKind.ExitHold;
        }

        /// <summary>
        /// Starts the travel into the void on this client only.
        /// </summary>
        public void Local_StartVoidTravel()
        {
            EnterVoid();
        }

        /// <summary>
        /// The master client started the jump of this hook; the other clients follow.
        /// </summary>
        [PunRPC]
        public void LockStartedRpc(int systemHookIndex)
        {
            Local_StartVoidTravel();
        }

        /// <summary>
        /// A client asks the master client to start the jump of this hook. The master tells the
        /// others and starts its own travel, as the drive does when it is the master itself.
        /// </summary>
        [PunRPC]
        public void RequestLockRpc(int systemHookIndex)
        {
            if (PhotonNetwork.IsMasterClient == false)
            {
                return;
            }

            if (IsInVoid() == true)
            {
                return;
            }

            photonView.RPC(nameof(LockStartedRpc), RpcTarget.Others, systemHookIndex);
            Local_StartVoidTravel();
        }
    }
}
