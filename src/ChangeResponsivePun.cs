/*
 * Links an array of ChangeResponsive values on this object to a Photon view. Awake gives each
 * wrapper its index and the view. A wrapper's TryChange methods send the new value by RPC to the
 * view's owner, where RequestBool, RequestByte or RequestInt find the entry by that index and
 * assign it. OnPhotonSerializeView streams every entry's bytes in array order when writing and
 * reads them back in the same order, so both sides need identical arrays.
 */
using System;
using Photon.Pun;
using UnityEngine;
using System.Runtime.CompilerServices;
using Sirenix.Serialization;

[RequireComponent(typeof(PhotonView))]
public class ChangeResponsivePun : MonoBehaviourPun, IPunObservable
{
    [Serializable]
    public class ChangeResponsiveWrapper
    {
        public MemberReference<ChangeResponsiveBase> changeResponsive;

        public PhotonView _photonView;
        /// <summary>
        /// Position of the entry in ChangeResponsives, sent with every request so the owner picks
        /// the same entry; the array order must match on all clients.
        /// </summary>
        public int _index;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnAwake(int index, ChangeResponsivePun changeResponsivePun)
        {
            _index = index;
            _photonView = changeResponsivePun.photonView;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryChangeBool(bool oldVal, bool newVal)
        {
            // Asks the owner to set the value and returns false; the local value is not changed
            // here.
            _photonView.RPC(nameof(RequestBool), _photonView.Owner, _index, newVal);
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte TryChangeByte(byte oldVal, byte newVal)
        {
            _photonView.RPC(nameof(RequestByte), _photonView.Owner, _index, newVal);
            return oldVal;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TryChangeInt(int oldVal, int newVal)
        {
            _photonView.RPC(nameof(RequestInt), _photonView.Owner, _index, newVal);
            return oldVal;
        }
    }
    
    [SerializeField]
    public ChangeResponsiveWrapper[] ChangeResponsives;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        for (var index = 0; index < ChangeResponsives.Length; index++)
            ChangeResponsives[index].OnAwake(index, this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void RequestBool(int index, bool value)
    {
        if (!TryGetResponsive(index, out ChangeResponsiveBool resp))
            return;
        resp.Value = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void RequestByte(int index, byte value)
    {
        if (!TryGetResponsive(index, out ChangeResponsiveByte resp))
            return;
        resp.Value = value;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    [PunRPC]
    public void RequestInt(int index, int value)
    {
        if (!TryGetResponsive(index, out ChangeResponsiveInt resp))
            return;
        resp.Value = value;
    }

    private bool TryGetResponsive<T>(int index, out T resp) where T : class
    {
        resp = null;
        // A bad index, a null entry, an unresolved reference or a mismatched type turns the
        // request into a no-op.
        if (ChangeResponsives == null || index < 0 || index >= ChangeResponsives.Length)
            return false;
        resp = ChangeResponsives[index]?.changeResponsive?.RetrieveAttribute() as T;
        return resp != null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            // Writes one byte array per entry, in array order; the reading branch consumes them in
            // the same order, so entry i fills entry i.
            foreach (var cr in ChangeResponsives)
            {
                var bs = cr.changeResponsive.RetrieveAttribute();
                stream.Write(bs.GetBytes());
            }
        }
        else
        {
            foreach (var cr in ChangeResponsives)
            {
                var bs = cr.changeResponsive.RetrieveAttribute();
                bs.SetFromBytes((byte[])stream.ReceiveNext());
            }
        }
    }
}
