/*
 * Runs socket-clear operations as coroutines on a scene-wide instance and mirrors each start to
 * the other clients over Photon. RunOperation starts the local coroutine and sends the carrier's
 * view id. Receivers look up that view, build a fresh operation already in the pre-destroy wait
 * and run it themselves.
 */
using System.Collections.Generic;
using Gameplay.Carryables;
using Photon.Pun;
using UnityEngine;

public class CarrierOperationController : MonoBehaviourPun
{
    public static CarrierOperationController Instance
    {
        get => instance;
        set => instance = value;
    }

    public List<SocketClearOperation> OngoingOperations;

    public static CarrierOperationController instance;

    public void Awake()
    {
        // The first instance to wake keeps the static reference; later instances do not replace
        // it.
        if (Instance == null)
            Instance = this;
    }

    public void RunOperation(SocketClearOperation socketClearOperation)
    {
        StartCoroutine(socketClearOperation.RunProcess());
        photonView.RPC(nameof(SyncOperation), RpcTarget.Others, socketClearOperation.carrier.photonView.ViewID);
    }

    [PunRPC]
    public void SyncOperation(int viewId)
    {
        PhotonView view = PhotonView.Find(viewId);
        var carrier = view != null ? view.GetComponent<ICarryablesSocket>() : null;
        // A missing view or a view without a socket component both end here with an error, and no
        // operation starts.
        if (carrier is null)
        {
            Debug.LogError("Carrier does not exist");
            return;
        }

        if (carrier.Carryable is null)
        {
            Debug.LogError("Carrier carryable does not exist");
            return;
        }

        // Remote copies get no callbacks; their post-destroy wait is the archetype's
        // DestructionTime divided by 60 and then by 2, e.g. 240 becomes 2.
        SocketClearOperation operation = new()
        {
            carrier = carrier,
            CurrentState = SocketClearOperation.ClearState.PreDestroyWait,
            postDestroyTime = carrier.Carryable.AssociatedArchetype.SHAPE.DestructionTime / 60 / 2
        };
        StartCoroutine(operation.RunProcess());
    }
}
