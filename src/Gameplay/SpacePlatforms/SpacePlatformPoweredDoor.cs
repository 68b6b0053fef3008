/*
 * Opens and closes an animated door over Photon. A button feeds AutoUpdateDoorState, which may set
 * IsOpen, and IsOpen's change event calls ToggleDoorState. There the owning client drives the
 * animator, while other clients send an RPC to everyone that silently sets IsOpen and broadcasts
 * the change.
 */
using Code.Utilities;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    public class SpacePlatformPoweredDoor : SpacePlatformPoweredObject, IPunObservable
    {
        public Animator DoorAnimator;
        public bool AutoOpen = false;
        public bool AutoClose = false;
    
        public ChangeResponsiveBool IsOpen;
        public bool wasOpen = false;
    
        public PhotonView photonView;

        #region Photon
        public void Awake()
        {
            photonView = GetComponent<PhotonView>();
        }

    
        #endregion
        public void OnEnable()
        {
            IsOpen.OnChange += ToggleDoorState;
        }

    
        public void OnDisable()
        {
            IsOpen.OnChange -= ToggleDoorState;
        }
    
        public void AutoUpdateDoorState(bool isOn)
        {
            // Only an AutoOpen door reacts to on, and only an AutoClose door reacts to off.
            // Anything else leaves IsOpen alone.
            if (AutoOpen && isOn == true)
            {
                IsOpen.Value = true;
            }
            else if (AutoClose && isOn == false)
            {
                IsOpen.Value = false;
            }
        }
    
        public void ToggleDoorState(bool isOpen)
        {
            if (!photonView.IsMine)
            {
                // RpcTarget.All includes the sender, so the caller also runs RequestSetOpen.
                photonView.RPC("RequestSetOpen", RpcTarget.All, isOpen);
            }
            else
            {
                DoorAnimator.SetBool("isOpen", isOpen);

            }
        }

        public bool ChangeDoorState(bool oldVal, bool newVal)
        {
            return ValidateDoorStateChange(oldVal, newVal);
        }

        /// <summary>
        /// Accepts every change.
        /// </summary>
        public bool ValidateDoorStateChange(bool oldVal, bool newVal)
        {
            return true;
        }

        #region Photon

        [PunRPC]
        public void RequestSetOpen(bool setToOpen)
        {
            IsOpen.SilentSet(setToOpen);
            IsOpen.CastNetworkChangeMessage(CRUD.Update, setToOpen);
        }

        /// <summary>
        /// Nothing is streamed; the door state travels by RPC and IsOpen's network change messages.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        
        }
        #endregion
    }
}
