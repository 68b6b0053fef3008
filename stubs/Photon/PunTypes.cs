// Stand-in for Photon PUN 2 (Photon.Pun): enums, attributes and callback interfaces of an offline room on this machine.
using System;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>Who runs an RPC. Here the local player is the only player and the master client.</summary>
    public enum RpcTarget
    {
        All,
        Others,
        MasterClient,
        AllBuffered,
        OthersBuffered,
        AllViaServer,
        AllBufferedViaServer
    }

    /// <summary>How a PhotonView's ownership may change.</summary>
    public enum OwnershipOption
    {
        Fixed,
        Takeover,
        Request
    }

    /// <summary>How a PhotonView's observed components would be sent.</summary>
    public enum ViewSynchronization
    {
        Off,
        ReliableDeltaCompressed,
        Unreliable,
        UnreliableOnChange
    }

    /// <summary>Whether a PhotonView finds its observed components by itself.</summary>
    public enum ObservableSearch
    {
        Manual,
        AutoFindActive,
        AutoFindAll
    }

    /// <summary>How much PUN logs.</summary>
    public enum PunLogLevel
    {
        ErrorsOnly,
        Informational,
        Full
    }

    /// <summary>Marks a method that PhotonView.RPC may call by name.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    /// <summary>A component that writes and reads its state through a PhotonStream.</summary>
    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    /// <summary>Called on the components of an object made by PhotonNetwork.Instantiate.</summary>
    public interface IPunInstantiateMagicCallback
    {
        void OnPhotonInstantiate(PhotonMessageInfo info);
    }

    /// <summary>Ownership callbacks, registered with PhotonNetwork.AddCallbackTarget.</summary>
    public interface IPunOwnershipCallbacks
    {
        void OnOwnershipRequest(PhotonView targetView, Player requestingPlayer);
        void OnOwnershipTransfered(PhotonView targetView, Player previousOwner);
        void OnOwnershipTransferFailed(PhotonView targetView, Player senderOfFailedRequest);
    }

    /// <summary>Base of the callbacks a single PhotonView calls.</summary>
    public interface IPhotonViewCallback
    {
    }

    /// <summary>Told when the owner of its PhotonView changes.</summary>
    public interface IOnPhotonViewOwnerChange : IPhotonViewCallback
    {
        void OnOwnerChange(Player newOwner, Player previousOwner);
    }

    /// <summary>Told when the controller of its PhotonView changes.</summary>
    public interface IOnPhotonViewControllerChange : IPhotonViewCallback
    {
        void OnControllerChange(Player newController, Player previousController);
    }

    /// <summary>Told before its PhotonView's object is destroyed over the network.</summary>
    public interface IOnPhotonViewPreNetDestroy : IPhotonViewCallback
    {
        void OnPreNetDestroy(PhotonView rootView);
    }

    /// <summary>Where PhotonNetwork.Instantiate gets its instances and Destroy returns them.</summary>
    public interface IPunPrefabPool
    {
        GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

        void Destroy(GameObject gameObject);
    }
}
