/*
 * Keeps a relic socket's destroy trigger in step with the socket across the network. When the
 * trigger turns true, the owner starts a socket clear operation in its pre-destroy wait if a relic
 * is socketed, and every instance resets the trigger half a second later. An empty socket also
 * resets a set trigger. During serialization the owner can send one true flag that makes other
 * clients reset the trigger too.
 */
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using SYSALIN.Objects;
using Gameplay.Carryables;
using Photon.Pun;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;

public class RelicSocketController : MonoBehaviourPun, IPunObservable
{
    public ModSocket RelicSocket;

    public bool waitingForNextSerialize;

    public ChangeResponsiveBool DestroyRelicTrigger;

    public void Start()
    {
        RelicSocket.OnAcquireCarryable += OnRelicAdded;
        RelicSocket.OnRemoveCarryable += OnRelicRemoved;
        
        // Run once with null arguments so that a trigger left set while the socket starts empty is
        // reset.
        OnRelicAdded(null, null, null);
    }

    public void OnEnable()
    {
        DestroyRelicTrigger.OnChange += OnDestructionButtonPressed;
    }

    public void OnDisable()
    {
        DestroyRelicTrigger.OnChange -= OnDestructionButtonPressed;
    }

    public void OnRelicAdded(ICarrier a, CarryableObject __, ICarrier ___)
    {
        if (RelicSocket.CarryableItemInteger == -1 && DestroyRelicTrigger.Value)
        {
            DestroyRelicTrigger.Reset();
        }
    }

    public void OnRelicRemoved(ICarrier a, CarryableObject __)
    {
    }

    public void OnDestructionButtonPressed(bool val)
    {
        if (val)
        {
            if (photonView.IsMine && RelicSocket.Carryable != null)
            {
                CarrierOperationController.Instance.RunOperation(new SocketClearOperation
                {
                    carrier = RelicSocket,
                    CurrentState = SocketClearOperation.ClearState.PreDestroyWait,
                });
            }
            StartCoroutine(DestroyRelicDelayed());
        }
    }

    public IEnumerator DestroyRelicDelayed()
    {
        yield return new WaitForSeconds(0.5f);
        DestroyRelicTrigger.Set(false);
    }
    
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // Acts on one serialization only: the owner writes a single bool and non-owners read one,
        // so both sides need the flag set on the same pass for the stream to match.
        if (waitingForNextSerialize)
        {
            if (stream.IsWriting && photonView.IsMine)
            {
                stream.SendNext(true);
            }
                    
            if (!photonView.IsMine)
            {
                if ((bool)stream.ReceiveNext())
                {
                    DestroyRelicTrigger.Set(false);
                }
            }
            waitingForNextSerialize = false;
        }
    }
}
