/*
 * Receives calls for entering, updating and leaving a void jump state, and exposes its PhotonView.
 */
using Photon.Pun;

namespace Gameplay.Ship.VoidJump
{
    public interface IVoidJumpSystemHook
    {
        PhotonView HookPv { get; }
        
        void OnEnter(VoidJumpState jumpState);
        
        void OnExit(VoidJumpState jumpState);

        void UpdateState(VoidJumpState jumpState);
        
    }
}
