// Stand-in for Photon PUN 2 (Photon.Pun): PhotonView, whose RPCs run locally on its GameObject's components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    /// <summary>
    /// A networked object's identity: view id, owner and controller, observed components, and
    /// RPCs. Every player is on this machine, so an RPC whose targets include the local player
    /// runs at once on the [PunRPC] methods of this GameObject's components.
    /// </summary>
    public class PhotonView : MonoBehaviour
    {
        private static readonly Dictionary<Type, MethodInfo[]> RpcMethodCache = new Dictionary<Type, MethodInfo[]>();

        private readonly List<IPhotonViewCallback> viewCallbacks = new List<IPhotonViewCallback>();
        private int viewIdField;
        private int ownerActorNr;
        private int controllerActorNr;

        [SerializeField] public byte Group;
        [SerializeField] public ViewSynchronization Synchronization = ViewSynchronization.UnreliableOnChange;
        [SerializeField] public OwnershipOption OwnershipTransfer = OwnershipOption.Fixed;
        [SerializeField] public ObservableSearch observableSearch = ObservableSearch.Manual;
        [SerializeField] public List<Component> ObservedComponents = new List<Component>();
        [SerializeField] public int sceneViewId;

        public int Prefix = -1;

        public int InstantiationId;

        public object[] InstantiationData;

        public bool isRuntimeInstantiated;

        public bool IsRuntimeInstantiated => isRuntimeInstantiated;

        /// <summary>
        /// The view id; setting it registers this view under it for Find and RPC lookups.
        /// </summary>
        public int ViewID
        {
            get { return viewIdField; }
            set
            {
                if (viewIdField == value)
                {
                    return;
                }
                PhotonNetwork.UnregisterPhotonView(this);
                viewIdField = value;
                if (value != 0)
                {
                    PhotonNetwork.RegisterPhotonView(this);
                }
            }
        }

        /// <summary>The actor who made this view's id: 0 for scene and room objects.</summary>
        public int CreatorActorNr => viewIdField / PhotonNetwork.MAX_VIEW_IDS;

        public bool IsRoomView => CreatorActorNr == 0;

        /// <summary>The older name of <see cref="IsRoomView"/>.</summary>
        public bool IsSceneView => IsRoomView;

        public int OwnerActorNr
        {
            get { return ownerActorNr; }
            set
            {
                ownerActorNr = value;
                controllerActorNr = value;
            }
        }

        public int ControllerActorNr
        {
            get { return controllerActorNr != 0 ? controllerActorNr : (PhotonNetwork.MasterClient?.ActorNumber ?? 0); }
            set { controllerActorNr = value; }
        }

        /// <summary>The owning player in the current room; null for room objects.</summary>
        public Player Owner => ownerActorNr == 0 ? null : PhotonNetwork.CurrentRoom?.GetPlayer(ownerActorNr);

        /// <summary>The controlling player: the owner, or the master client for room objects.</summary>
        public Player Controller
        {
            get
            {
                if (controllerActorNr != 0)
                {
                    return PhotonNetwork.CurrentRoom?.GetPlayer(controllerActorNr);
                }
                return PhotonNetwork.MasterClient;
            }
        }

        public bool IsOwnerActive => Owner == null || !Owner.IsInactive;

        /// <summary>Whether the local actor controls this view: its own views, and room (scene) views when it is the master or in no room.</summary>
        public bool IsMine
        {
            get
            {
                if (controllerActorNr == 0)
                {
                    return !PhotonNetwork.InRoom || PhotonNetwork.IsMasterClient;
                }
                return controllerActorNr == PhotonNetwork.LocalPlayer.ActorNumber;
            }
        }

        public bool AmController => IsMine;

        public bool AmOwner
        {
            get
            {
                return ownerActorNr == 0 ? !PhotonNetwork.InRoom || PhotonNetwork.IsMasterClient : ownerActorNr == PhotonNetwork.LocalPlayer.ActorNumber;
            }
        }

        protected internal virtual void Awake()
        {
            if (viewIdField == 0 && sceneViewId != 0)
            {
                ViewID = sceneViewId;
            }
            if (observableSearch != ObservableSearch.Manual)
            {
                FindObservables();
            }
        }

        protected internal virtual void OnDestroy()
        {
            PhotonNetwork.UnregisterPhotonView(this);
        }

        /// <summary>Fills ObservedComponents with this object's IPunObservable components.</summary>
        public void FindObservables(bool force = false)
        {
            if (!force && observableSearch == ObservableSearch.Manual)
            {
                return;
            }
            ObservedComponents.Clear();
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(observableSearch == ObservableSearch.AutoFindAll))
            {
                if (behaviour is IPunObservable && !(behaviour is PhotonView) && behaviour.GetComponent<PhotonView>() == this)
                {
                    ObservedComponents.Add(behaviour);
                }
            }
        }

        /// <summary>Asks each observed component to write its state into the stream.</summary>
        public void SerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            foreach (Component component in ObservedComponents)
            {
                if (component is IPunObservable observable)
                {
                    observable.OnPhotonSerializeView(stream, info);
                }
            }
        }

        /// <summary>Hands each observed component the state to read back, in the same order.</summary>
        public void DeserializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            SerializeView(stream, info);
        }

        public void RPC(string methodName, RpcTarget target, params object[] parameters)
        {
            PhotonNetwork.RpcInternal(this, methodName, target, null, parameters);
        }

        public void RPC(string methodName, Player targetPlayer, params object[] parameters)
        {
            PhotonNetwork.RpcInternal(this, methodName, null, targetPlayer, parameters);
        }

        public void RpcSecure(string methodName, RpcTarget target, bool encrypt, params object[] parameters)
        {
            // The encrypt argument is ignored in this stub, so this is the same call as RPC; in
            // PUN, RpcSecure sends the RPC encrypted when encrypt is true.
            PhotonNetwork.RpcInternal(this, methodName, target, null, parameters);
        }

        public void RpcSecure(string methodName, Player targetPlayer, bool encrypt, params object[] parameters)
        {
            // As in the overload above, encrypt has no effect here, unlike PUN, where it asks for
            // the RPC to a single player to be sent encrypted.
            PhotonNetwork.RpcInternal(this, methodName, null, targetPlayer, parameters);
        }

        /// <summary>
        /// Runs the [PunRPC] method of that name on each component of this GameObject that has one
        /// taking these arguments (and a trailing PhotonMessageInfo, where it asks for one).
        /// </summary>
        internal void ExecuteRpc(string methodName, object[] parameters, PhotonMessageInfo info)
        {
            object[] args = parameters ?? new object[0];
            int receivers = 0;
            bool foundName = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                if (behaviour == null)
                {
                    continue;
                }
                foreach (MethodInfo method in GetRpcMethods(behaviour.GetType()))
                {
                    if (method.Name != methodName)
                    {
                        continue;
                    }
                    foundName = true;
                    object[] callArgs = MatchArguments(method.GetParameters(), args, info);
                    if (callArgs == null)
                    {
                        continue;
                    }
                    receivers++;
                    object result = method.Invoke(behaviour, callArgs);
                    if (PhotonNetwork.RunRpcCoroutines && result is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                    break;
                }
            }
            if (receivers == 0)
            {
                string types = string.Join(", ", args.Select(a => a == null ? "null" : a.GetType().Name));
                if (foundName)
                {
                    Debug.LogError("PhotonView with ID " + ViewID + " has no method \"" + methodName + "\" that takes " + args.Length + " argument(s): " + types);
                }
                else
                {
                    Debug.LogError("RPC method '" + methodName + "(" + types + ")' not found on object with PhotonView " + ViewID + ". Implement as non-static. Apply [PunRPC].");
                }
            }
        }

        private static MethodInfo[] GetRpcMethods(Type type)
        {
            if (!RpcMethodCache.TryGetValue(type, out MethodInfo[] methods))
            {
                methods = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(m => Attribute.IsDefined(m, typeof(PunRPC), true))
                    .ToArray();
                RpcMethodCache[type] = methods;
            }
            return methods;
        }

        private static object[] MatchArguments(ParameterInfo[] parameters, object[] args, PhotonMessageInfo info)
        {
            bool withInfo = parameters.Length == args.Length + 1 && parameters[parameters.Length - 1].ParameterType == typeof(PhotonMessageInfo);
            if (parameters.Length != args.Length && !withInfo)
            {
                return null;
            }
            object[] callArgs = new object[parameters.Length];
            for (int i = 0; i < args.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                object arg = args[i];
                if (arg == null)
                {
                    if (type.IsValueType && Nullable.GetUnderlyingType(type) == null)
                    {
                        return null;
                    }
                }
                else if (!type.IsInstanceOfType(arg))
                {
                    if (type.IsEnum && Enum.GetUnderlyingType(type) == arg.GetType())
                    {
                        arg = Enum.ToObject(type, arg);
                    }
                    else
                    {
                        return null;
                    }
                }
                callArgs[i] = arg;
            }
            if (withInfo)
            {
                callArgs[callArgs.Length - 1] = info;
            }
            return callArgs;
        }

        public void TransferOwnership(Player newOwner)
        {
            TransferOwnership(newOwner?.ActorNumber ?? 0);
        }

        /// <summary>
        /// Gives the view to another actor where its OwnershipTransfer allows (Takeover, or Request
        /// by its controller), and tells the callbacks when the owner changes.
        /// </summary>
        public void TransferOwnership(int newOwnerId)
        {
            if (OwnershipTransfer == OwnershipOption.Takeover || (OwnershipTransfer == OwnershipOption.Request && AmController))
            {
                SetOwner(newOwnerId);
            }
            else if (PhotonNetwork.LogLevel >= PunLogLevel.Informational)
            {
                Debug.LogWarning("Attempted ownership transfer of view " + ViewID + " with OwnershipTransfer " + OwnershipTransfer + "; nothing changes.");
            }
        }

        /// <summary>
        /// Asks the owner for this view: a Takeover view passes to the local player at once, a
        /// Request view asks the IPunOwnershipCallbacks targets (the owner is on this machine).
        /// </summary>
        public void RequestOwnership()
        {
            Player local = PhotonNetwork.LocalPlayer;
            if (OwnershipTransfer == OwnershipOption.Takeover)
            {
                SetOwner(local.ActorNumber);
            }
            else if (OwnershipTransfer == OwnershipOption.Request)
            {
                PhotonNetwork.NetworkingClient.Fire<IPunOwnershipCallbacks>(c => c.OnOwnershipRequest(this, local));
            }
            else
            {
                Debug.LogWarning("Ownership of view " + ViewID + " is Fixed; the request is refused.");
                PhotonNetwork.NetworkingClient.Fire<IPunOwnershipCallbacks>(c => c.OnOwnershipTransferFailed(this, local));
            }
        }

        internal void SetOwner(int newOwnerId)
        {
            Player previousOwner = Owner;
            Player previousController = Controller;
            int previousId = ownerActorNr;
            OwnerActorNr = newOwnerId;
            if (previousId == newOwnerId)
            {
                return;
            }
            Player newOwner = Owner;
            Player newController = Controller;
            foreach (IOnPhotonViewOwnerChange callback in ViewCallbacks<IOnPhotonViewOwnerChange>())
            {
                callback.OnOwnerChange(newOwner, previousOwner);
            }
            if (newController != previousController)
            {
                foreach (IOnPhotonViewControllerChange callback in ViewCallbacks<IOnPhotonViewControllerChange>())
                {
                    callback.OnControllerChange(newController, previousController);
                }
            }
            PhotonNetwork.NetworkingClient.Fire<IPunOwnershipCallbacks>(c => c.OnOwnershipTransfered(this, previousOwner));
        }

        /// <summary>
        /// The view callbacks of type T: those added with AddCallbackTarget/AddCallback and the
        /// components of this GameObject implementing T.
        /// </summary>
        internal List<T> ViewCallbacks<T>() where T : class, IPhotonViewCallback
        {
            List<T> result = viewCallbacks.OfType<T>().ToList();
            foreach (T component in GetComponents<T>())
            {
                if (component != null && !result.Contains(component))
                {
                    result.Add(component);
                }
            }
            return result;
        }

        public void AddCallbackTarget(IPhotonViewCallback obj)
        {
            if (obj != null && !viewCallbacks.Contains(obj))
            {
                viewCallbacks.Add(obj);
            }
        }

        public void RemoveCallbackTarget(IPhotonViewCallback obj)
        {
            viewCallbacks.Remove(obj);
        }

        public void AddCallback<T>(IPhotonViewCallback obj) where T : class, IPhotonViewCallback
        {
            // T is ignored in this stub: the object is added just as by AddCallbackTarget, so
            // ViewCallbacks hands it every view callback interface it implements. In PUN,
            // AddCallback<T> registers it for T only.
            AddCallbackTarget(obj);
        }

        public void RemoveCallback<T>(IPhotonViewCallback obj) where T : class, IPhotonViewCallback
        {
            RemoveCallbackTarget(obj);
        }

        /// <summary>
        /// This method does nothing in this stub. In PUN it rebuilds the cached list of
        /// MonoBehaviours that RPCs are looked up on. Here no such list is kept: ExecuteRpc calls
        /// GetComponents on every RPC, so components added or removed later are found without this
        /// call.
        /// </summary>
        public void RefreshRpcMonoBehaviourCache()
        {
        }

        /// <summary>The PhotonView on this component's GameObject or its nearest parent with one.</summary>
        public static PhotonView Get(Component component)
        {
            return component == null ? null : component.GetComponentInParent<PhotonView>();
        }

        public static PhotonView Get(GameObject gameObj)
        {
            return gameObj == null ? null : gameObj.GetComponentInParent<PhotonView>();
        }

        /// <summary>The registered view with this id, or null.</summary>
        public static PhotonView Find(int viewID)
        {
            return PhotonNetwork.GetPhotonView(viewID);
        }

        public override string ToString()
        {
            return string.Format("View {0}{3} on {1} {2}", ViewID, gameObject != null ? gameObject.name : "GO==null", IsRoomView ? "(scene)" : string.Empty, Prefix > 0 ? "lvl" + Prefix : string.Empty);
        }
    }
}
