/*
 * Groups launcher loaders and mirrors the first loader's payload changes through
 * OnActiveLoaderPayloadChanged. It also holds the networked launch indicator and direction state.
 * Change is the RPC that loaders call to set the indicator on all clients. LaunchAllLoadersDelayed
 * fires the loaders in list order with a pause between them. Direction is streamed through Photon
 * serialization only when flagged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Gameplay.Ship;
using SYSALIN.Objects;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.Modules.PayloadLauncher
{
    /// <summary>
    /// This module (top box of the two launcher modules) is meant to launch the payloads that the PaylodGunSocketProvider hold.
    /// </summary>
    public partial class PayloadLauncherModule : CellModule
    {
        public float LaunchForce;
        public float DelayBetweenEachLoaderFire;
        public ChangeResponsiveBool LaunchStateIndicator;
        public ChangeResponsiveByte DirectionState;
        public List<PayloadLauncherLoader> Loaders;

        //Networking
        public Coroutine launchCoroutine;
        public bool waitingForNextSerialize;

        /// <summary>
        /// Goes through the first loader's module reference back to that module's first loader. It
        /// yields the first loader's socketed payload when that reference points to this module.
        /// </summary>
        public CarryableObject ActivePayload => Loaders[0].payloadLauncherModule.Loaders[0].Payload;

        public Action<PayloadLauncherModule, CarryableObject> OnActiveLoaderPayloadChanged;

        public override void Awake()
        {
            base.Awake();

            // Only the first loader is watched; payload changes in other loaders raise nothing
            // here.
            Loaders[0].OnPayloadAdded.AddListener(OnLoaderPayloadAdded);
            Loaders[0].OnPayloadRemoved.AddListener(OnLoaderPayloadRemoved);
        }

        public override void Start()
        {
            base.Start();

            LaunchStateIndicator.OnChange += Change;
        }

        public override void OnDestroy()
        {
            LaunchStateIndicator.OnChange -= Change;
            Loaders[0].OnPayloadAdded.RemoveListener(OnLoaderPayloadAdded);
            Loaders[0].OnPayloadRemoved.RemoveListener(OnLoaderPayloadRemoved);
        }

        public void OnLoaderPayloadAdded(CarryableObject carryable)
        {
            OnActiveLoaderPayloadChanged?.Invoke(this, carryable);
        }

        public void OnLoaderPayloadRemoved(CarryableObject carryable)
        {
            // Removal reports null rather than the removed carryable, so listeners see an empty
            // active loader.
            OnActiveLoaderPayloadChanged?.Invoke(this, null);
        }

        [PunRPC]
        public void Change(bool newVal)
        {
            LaunchStateIndicator.value = newVal;
        }

        public IEnumerator LaunchAllLoadersDelayed()
        {
            foreach (var loader in Loaders)
            {
                loader.LaunchPayload();
                // The wait also follows the last loader: with 3 loaders and a 0.5 s delay,
                // launches start at 0, 0.5 and 1.0 s and the coroutine ends at 1.5 s.
                yield return new WaitForSeconds(DelayBetweenEachLoaderFire);
            }
        }

        #region Networking

        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // The direction is written once for each time the flag is set, and the flag is
                // then cleared.
                if (waitingForNextSerialize)
                {
                    stream.SendNext(DirectionState.value);
                    waitingForNextSerialize = false;
                }
            }
            else
            {
                // On the reader, the received byte is applied through Set.
                DirectionState.Set((byte)stream.ReceiveNext());
            }
        }

        #endregion
    }
}
