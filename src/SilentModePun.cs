/*
 * Syncs a SilentMode's state over Photon. The RPC runs the full state change, while serialization
 * streams the owner's state and non-owners overwrite the _state field directly, which skips
 * modifiers, thrusters and notifications.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Network;
using SYSALIN.Ship.Hull;
using Gameplay;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;

public class SilentModePun : MonoBehaviourPun, IPunObservable
{
    public SilentMode _silentMode;

    public void Awake()
    {
        _silentMode = GetComponent<SilentMode>();
    }

    [PunRPC]
    public void OnSilentModeSwitched(SilentModeState state)
    {
        _silentMode.OwnerApplySilentModeState(state);
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting && photonView.IsMine)
        {
            stream.SendNext(_silentMode._state);
        }
                
        if (!photonView.IsMine)
        {
            _silentMode._state = (SilentModeState)stream.ReceiveNext();
        }
    }
}
