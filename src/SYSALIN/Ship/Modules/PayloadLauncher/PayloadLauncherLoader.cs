/*
 * Moves a socketed carryable out of a launcher socket and along a short path, and re-raises socket
 * events as UnityEvents. PrimePayload and LaunchPayload set the module's launch indicator on every
 * client through RPCs. LaunchPayload then runs LaunchProcedure on the module. That coroutine
 * releases the payload, reparents it to the ship, slides it to the end point over socketTravelTime
 * and marks it launched.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Objects;
using Gameplay.Carryables;
using Gameplay.Ship;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules.PayloadLauncher
{
    public class PayloadLauncherLoader : MonoBehaviour
    {
        [SerializeField] public PayloadLauncherModule payloadLauncherModule;
        [SerializeField] public CarryablesSocketProvider socketProvider;
        [SerializeField] public Transform socketEndLocalLocation;
        [SerializeField] public float socketTravelTime;

        public UnityEvent OnPayloadLaunchStart;
        public UnityEvent<CarryableObject> OnPayloadLaunched;
        public UnityEvent OnPayloadLaunchEnd;
        public UnityEvent<CarryableObject> OnPayloadAdded;
        public UnityEvent<CarryableObject> OnPayloadRemoved;
        public List<Vector3> localStartPositions;

        /// <summary>
        /// Reads the socket on each access, so it reflects whatever the socket holds at that
        /// moment.
        /// </summary>
        public CarryableObject Payload => socketProvider.CarryablesSocket.Payload;

        public void Awake()
        {
            // These socket callbacks feed OnPayloadAdded and OnPayloadRemoved, which the module
            // listens to for its first loader.
            socketProvider.CarryablesSocket.OnAcquireCarryable += OnSocketPayloadAdded;
            socketProvider.CarryablesSocket.OnRemoveCarryable += OnSocketPayloadRemoved;
        }

        public void OnDestroy()
        {
            socketProvider.CarryablesSocket.OnAcquireCarryable -= OnSocketPayloadAdded;
            socketProvider.CarryablesSocket.OnRemoveCarryable -= OnSocketPayloadRemoved;
        }

        public bool IsLoaded() => socketProvider.CarryablesSocket.IsFull;

        /// <summary>
        /// Primes the socketed payload and sends the prime state to every client, including this
        /// one, so all of them set the launch indicator to true.
        /// </summary>
        public void PrimePayload()
        {
            // Only objects of the Payload type are primed; the indicator RPC is sent either way.
            if (Payload is SYSALIN.Ship.Object.Payload payload)
                payload.Prime(payloadLauncherModule);
            payloadLauncherModule.photonView
                .RPC(nameof(payloadLauncherModule.Change), RpcTarget.All, true);
        }

        public void LaunchPayload()
        {
            payloadLauncherModule.photonView
                .RPC(nameof(payloadLauncherModule.Change), RpcTarget.All, false);

            // The coroutine runs on the module, and its handle is stored in the module's
            // launchCoroutine.
            payloadLauncherModule.launchCoroutine = payloadLauncherModule.StartCoroutine(LaunchProcedure());
        }

        public IEnumerator LaunchProcedure()
        {
            OnPayloadLaunchStart?.Invoke();

            // The payload is cached before the release so the reference survives it; a payload
            // must be in the socket when this runs.
            var payload = Payload;
            payload.transform.localPosition = socketProvider.SocketAttachmentTransform.localPosition;

            socketProvider.CarryablesSocket.TryReleaseCarryable();

            payload.transform.SetParent(payloadLauncherModule.Ship.transform);

            OnPayloadLaunched?.Invoke(payload);

            //wait for duration
            for (var time = 0f; time < socketTravelTime; time += Time.deltaTime)
            {
                // Example: with socketTravelTime 0.5, time 0.25 puts the payload halfway. A travel
                // time of zero or less skips the loop entirely.
                payload.transform.localPosition = Vector3.Lerp(socketProvider.SocketAttachmentTransform.localPosition,
                    socketEndLocalLocation.localPosition, time / socketTravelTime);
                yield return null;
            }

            // Snaps to the exact end point, since the last loop step stops short of t = 1.
            payload.transform.localPosition = socketEndLocalLocation.localPosition;

            OnPayloadLaunchEnd?.Invoke();

            // Out of the launcher the payload is launched; the master then triggers its effect.
            if (payload is SYSALIN.Ship.Object.Payload launched)
            {
                launched.OnLaunched?.Invoke(launched);
                // Only the master client sends the Triggered state, so it goes out once;
                // AllViaServer delivers it to every client, the master included.
                if (PhotonNetwork.IsMasterClient)
                    launched.photonView.RPC(nameof(launched.NotifyStateChange), RpcTarget.AllViaServer, (byte)SYSALIN.Ship.Object.Payload.PayloadState.Triggered);
            }
        }

        /// <summary>
        /// Both carrier arguments are dropped; only the carryable is passed on.
        /// </summary>
        public void OnSocketPayloadAdded(ICarrier _, CarryableObject carryable, ICarrier __)
        {
            OnPayloadAdded?.Invoke(carryable);
        }

        public void OnSocketPayloadRemoved(ICarrier carrier, CarryableObject payload)
        {
            OnPayloadRemoved?.Invoke(payload);
        }
    }
}
