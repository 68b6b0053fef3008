/*
 * Reparents an object's transform across the network when its owner moves it under a new parent.
 * FixedUpdate runs only for the owner of a room view: it applies the position and rotation flags
 * in updateMask and, when the transform's parent differs from the one last recorded, sends the new
 * parent's PhotonView ID. ReceiveParentUpdate resolves that ID on each client and calls SetParent.
 * Both paths update previousParent, so a change is sent once and not on every physics step.
 */
using System.Runtime.CompilerServices;
using Gameplay.NPC.AI;
using Photon.Pun;
using Unity.Collections;
using UnityEngine;

public class PositionedObject : MonoBehaviour, IPunObservable
{
    public PhotonView parentObject = null;


    /// <summary>
    /// Bit flags from UpdateStates: the default 3 enables position (1) and rotation (2), and 0
    /// turns FixedUpdate off.
    /// </summary>
    public int updateMask = (int)UpdateStates.Position | (int)UpdateStates.Rotation;

    public Transform objTransform = null;

    public Transform previousParent = null;

    public PhotonView pView = null;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        pView = GetComponent<PhotonView>();

        // Starting from the current parent keeps the first FixedUpdate from treating it as a
        // change.
        if (objTransform != null)
            previousParent = objTransform.transform.parent;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void FixedUpdate()
    {
        if (objTransform != null)
        {
            // Non-owners and objects without a room view stop here, so only the owner of a room
            // view drives updates.
            if (updateMask == 0 || pView.IsMine == false || pView.IsRoomView == false)
                return;

            if ((updateMask & (int)UpdateStates.Position) != 0)
                UpdatePosition(objTransform.localPosition);

            if ((updateMask & (int)UpdateStates.Rotation) != 0)
                UpdateRotation(objTransform.localRotation);

            // A null parent is never sent, so detaching from a parent is not reported by this
            // check.
            if (objTransform.transform.parent != null && objTransform.transform.parent != previousParent)
            {
                // The new parent needs a PhotonView; without one, UpdateParent logs and returns.
                PhotonView newParent = objTransform.transform.parent.GetComponent<PhotonView>();
                UpdateParent(newParent);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateRotation(Quaternion rotation)
    {
        objTransform.localRotation = rotation;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdatePosition(Vector3 position)
    {
        objTransform.localPosition = position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateParent(PhotonView parent)
    {
        if (pView.IsMine == false)
        {
            Debug.Log("WarningShip", this);
            return;
        }

        if (parent == null)
        {
            Debug.Log("WarningParent", gameObject);
            return;
        }

        if (objTransform == null)
        {
            return;
        }

        // Recorded before the RPC so the next FixedUpdate does not send the same parent again.
        previousParent = parent.transform;

        // A room view broadcasts to every client, this one included; any other view applies the
        // change only locally.
        if (pView.IsRoomView)
            pView.RPC("ReceiveParentUpdate", RpcTarget.All, parent.ViewID);
        else
            ReceiveParentUpdate(parent.ViewID);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateParent(int id)
    {
        // Overload for callers that hold a view ID; an ID that resolves to nothing ends in the
        // null-parent branch.
        PhotonView parent = PhotonView.Find(id);
        UpdateParent(parent);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void ReceiveParentUpdate(int parentId)
    {
        PhotonView newParent = PhotonView.Find(parentId);

        // An ID with no view on this client leaves the parent unchanged.
        if (newParent == null)
            return;

        parentObject = newParent;

        if (objTransform == null)
            return;

        objTransform.SetParent(parentObject.transform);

        previousParent = parentObject.transform;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
    }

    public enum UpdateStates
    {
        /// <summary>
        /// Each state has its own bit, so both can be combined in updateMask.
        /// </summary>
        Position = (1 << 0),
        Rotation = (1 << 1)
    }
}
