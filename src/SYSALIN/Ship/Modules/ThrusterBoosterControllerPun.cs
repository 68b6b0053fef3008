/*
 * The Photon side of the booster controller. On the master, OnBoosterTriggered picks a booster and
 * broadcasts its index to all clients. Each client's ApplyBoosterInternal then looks that index up
 * in its own booster list and applies it through the controller.
 */
using SYSALIN.Network;

namespace SYSALIN.Ship.Modules
{
    using UnityEngine;
    using Photon.Pun;
    using Gameplay.Ship;

    [RequireComponent(typeof(ThrusterBoosterController))]
    public class ThrusterBoosterControllerPun : MonoBehaviourPun
    {
        public ThrusterBoosterController _thrusterBoosterController;
        public Helm helm;

        public void Awake()
        {
            _thrusterBoosterController = GetComponent<ThrusterBoosterController>();
        }

        [PunRPC]
        public void OnBoosterTriggered(float duration)
        {
            int index = 0;

            // A charged booster is preferred. If the fallback to a powered uncharged one is taken,
            // index is still -1 from GetReadiedBooster, so clients take the negative-index path.
            ThrusterBooster thrusterBooster = (_thrusterBoosterController.GetReadiedBooster(out index) ?? _thrusterBoosterController.GetRandomUnchargedAndPoweredBooster());

            if (thrusterBooster == null || thrusterBooster._controller == null)
            {
                Log.Warning("Didn't work to re-trigger the jumping booster");

                return;
            }
            
            // Sync booster activation
            this.photonView.RPC("ApplyBoosterInternal", RpcTarget.All, duration, index);
        }

        [PunRPC]
        public void ApplyBoosterInternal(float boosterDuration, int boosterIndex)
        {
            // Giving boosterIndex forces to match
            // booster from the PhotonNetwork
            if (boosterIndex < 0)
            {
                // On a negative index, clients call helm.ImprobableJump when a helm is set and not
                // being entered, then stop.
                if (helm != null && !helm._entering)
                {
                    helm.ImprobableJump();
                }

                Log.Warning("Can't find any thruster booster. Booster might not be charged yet.");
                return;
            }
            
            // Skips a client whose booster list is shorter than the master's index.
            if (boosterIndex >= _thrusterBoosterController.ThrusterBoosters.Count)
            {
                Log.Warning("Thruster booster index is out of range.");
                return;
            }

            var booster = _thrusterBoosterController.ThrusterBoosters[boosterIndex];

            _thrusterBoosterController.ApplyThrusterBooster(booster, boosterDuration);
        }
    }
}
