using Gameplay.Carryables;
using Photon.Pun;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Objects
{
    /// <summary>
    /// The ship's AI core item: docked in the central computer's socket it lets the computer
    /// run; its state follows its carrier and is shared with the other clients on request.
    /// </summary>
    public class CarryableAiHomunculus : CarryableObject
    {
        public readonly CarryableAiHomunculusStateMachine stateMachine = new CarryableAiHomunculusStateMachine();

        /// <summary>
        /// The computer this item controls while it is a valid payload of its socket, or null.
        /// </summary>
        public CentralShipComputerModule ControlComputerIfValidPayload;

        public override void Awake()
        {
            base.Awake();
            OnCarried += OnCarrierChanged;
            OnDropped += OnCarrierLost;
        }

        private void OnCarrierChanged(ICarrier newCarrier)
        {
            stateMachine.state = newCarrier is CarryablesSocket ? CarryableAiHomunculusState.Docked : CarryableAiHomunculusState.Undocked;
        }

        private void OnCarrierLost(ICarrier oldCarrier)
        {
            stateMachine.state = CarryableAiHomunculusState.Undocked;
        }

        /// <summary>
        /// Sends the item's current state to the other clients.
        /// </summary>
        public void BroadcastChangeState()
        {
            if (photonView != null)
            {
                photonView.RPC(nameof(ReceiveState), RpcTarget.Others, (byte)stateMachine.state);
            }
        }

        [PunRPC]
        public void ReceiveState(byte state)
        {
            stateMachine.state = (CarryableAiHomunculusState)state;
        }
    }
}
