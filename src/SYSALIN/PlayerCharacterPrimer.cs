/*
 * On Start, sets up this player character for its owner or for everyone else, based on whether the
 * PhotonView is owned by this client. Both sides set health and max health to 100, then enable
 * their own behaviours, activate their own objects and add their own tags. The remote side also
 * turns off the camera.
 */
using SYSALIN.Game.Player;
using Gameplay.Tags;
using UnityEngine;
using Opsive.UltimateCharacterController.Camera;
using Photon.Pun;

namespace SYSALIN
{
    public class PlayerCharacterPrimer : MonoBehaviour
    {
        [SerializeField] public LocalPlayer          player;
        [SerializeField] public PhotonView           photonView;
        [SerializeField] public CameraController     cameraController;

        [SerializeField] public Behaviour[]          localBehaviours;
        [SerializeField] public GameObject[]         localGameObjects;
        [SerializeField] public Behaviour[]          remoteBehaviours;
        [SerializeField] public GameObject[]         remoteGameObjects;
        [SerializeField] public CsTag[]              localTags;
        [SerializeField] public CsTag[]              remoteTags;

        /// <summary>
        /// Nothing here turns off the other side's behaviours or objects; only the remote camera is
        /// switched off.
        /// </summary>
        public void Start()
        {
            // Local player disable/enable
            if (photonView.IsMine)
            {
                // Max health is set before health.
                player.PlayerHealth.MaxHealth = 100;
                player.PlayerHealth.Health = 100;
                
                foreach(var b in localBehaviours) b.enabled = true;
                foreach(var o in localGameObjects) o.SetActive(true);
                foreach(var t in localTags) player.AddTag(t);
            }
            else
            {
                player.PlayerHealth.MaxHealth = player.PlayerHealth.MaxHealth = 100;
                player.PlayerHealth.Health = player.PlayerHealth.Health = 100;

                // Both the camera component and its object are switched off.
                cameraController.Camera.enabled = false;
                cameraController.Camera.gameObject.SetActive(false);
            
                foreach(var b in remoteBehaviours) b.enabled = true;
                foreach(var o in remoteGameObjects) o.SetActive(true);
                foreach(var t in remoteTags) player.AddTag(t);
            }
        }
    }

}
