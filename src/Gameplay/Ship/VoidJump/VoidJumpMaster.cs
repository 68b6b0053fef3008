using System;
using Photon.Pun;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// Passes the moments of a void jump to the ship's feedback, and tells whether this client is
    /// the one that runs the jump (the room's master client).
    /// </summary>
    public class VoidJumpMaster
    {
        public event Action<VoidJumpEvent> Dispatched;

        public VoidJumpEvent? LastEvent { get; private set; }

        public bool IsMasterClient => PhotonNetwork.IsMasterClient;

        public void Dispatch(VoidJumpEvent jumpEvent)
        {
            LastEvent = jumpEvent;
            Dispatched?.Invoke(jumpEvent);
        }
    }
}
