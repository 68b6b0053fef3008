/*
 * On kill, deactivates every object in hide and activates one object from showRandom; the owner
 * streams _hasTriggered to the other clients.
 */
using System;
using FMOD.Studio;
using FMODUnity;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Space
{
    public class DestroyableVisualSwap : DestroyableComponentEffect, IPunObservable
    {
        [Tooltip("OnDestroyed: Hide GameObjects")]
        public GameObject[] hide;
        [Tooltip("OnDestroyed: Show One Random GameObject")]
        public GameObject[] showRandom;
        
        public System.Random _rng = new System.Random();
        public bool _hasTriggered = false;

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                stream.SendNext(_hasTriggered);
            }
            else
            {
                _hasTriggered = (bool) stream.ReceiveNext();
            }
        }
        
        public override void OnKilled(DestroyableComponent destroyableComponent)
        {
            foreach (var go in
                hide)
            {
                go.SetActive(false);
            }

            if (showRandom.Length > 0)
            {
                // Next(n) returns 0 to n-1, so with three entries any one of them can be picked.
                // The choice comes from this instance's own generator, not from the network.
                var randomGoIndex = _rng.Next(showRandom.Length);
                var randomGo = showRandom[randomGoIndex];
                randomGo.SetActive(true);
            }
        }
    }
}
