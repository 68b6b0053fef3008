using System;
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using Gameplay.CompositeWeapons;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The provider's sockets as a resource supply: what they hold, taking resources from the
    /// containers in them, and finding the socket that holds an object.
    /// </summary>
    public partial class CarryablesSocketProvider
    {
        /// <summary>
        /// While set, queued carryables wait and are not put into sockets.
        /// </summary>
        [NonSerialized] public bool IsQueueBlocked;

        public void BlockQueue(bool block)
        {
            IsQueueBlocked = block;
        }

        /// <summary>
        /// Puts <paramref name="carryable"/> into the first free socket, or queues it on the first
        /// socket when none is free; then blocks or unblocks the queue as asked.
        /// </summary>
        public void QueuedOrSocket(CarryableObject carryable, bool blockQueue)
        {
            if (carryable != null && Sockets != null)
            {
                foreach (var socket in Sockets)
                {
                    if (socket != null && socket.QueuedObject == carryable) socket.QueuedObject = null;
                }
                var free = Sockets.Find(socket => socket != null && socket.Payload == null);
                if (free != null)
                {
                    free.InsertImmediate(carryable, true);
                }
                else if (Sockets.Count > 0 && Sockets[0] != null)
                {
                    Sockets[0].QueuedObject = carryable;
                }
            }
            IsQueueBlocked = blockQueue;
        }

        /// <summary>
        /// The first socket that takes input.
        /// </summary>
        public CarryablesSocket InputCarryablesSocket => Sockets?.Find(socket => socket != null && socket.IsInput);

        /// <summary>
        /// The first socket that holds something, or null.
        /// </summary>
        public CarryablesSocket CurrentSocketed => Sockets?.Find(socket => socket != null && socket.Payload != null);

        /// <summary>
        /// Wraps the socket on <paramref name="socketObject"/> in a proxy that calls
        /// <paramref name="onPayloadChanged"/> whenever a carryable enters or leaves it.
        /// </summary>
        public static SocketCallbackProxy SetupSocketProxy(GameObject socketObject, Action<SocketCallbackProxy> onPayloadChanged)
        {
            var proxy = new SocketCallbackProxy { socket = socketObject != null ? socketObject.GetComponent<CarryablesSocket>() : null };
            if (proxy.socket != null)
            {
                proxy.socket.OnAcquireCarryable += proxy.OnAcquireCarryablePassthrough;
                proxy.socket.OnRemoveCarryable += proxy.OnRemoveCarryablePassthrough;
            }
            proxy.OnAcquireCarryable += onPayloadChanged;
            proxy.OnRemoveCarryable += onPayloadChanged;
            return proxy;
        }

        /// <summary>
        /// The object in the first filled socket, or null.
        /// </summary>
        public CarryableObject CurrentCarryable
        {
            get
            {
                if (Sockets == null) return null;
                foreach (var socket in Sockets)
                {
                    if (socket != null && socket.Payload != null) return socket.Payload;
                }
                return null;
            }
        }

        /// <summary>
        /// Calls <paramref name="onArrived"/> once for each socket as an object arrives in it,
        /// checking every frame while the coroutine runs.
        /// </summary>
        public IEnumerator NotifySocketWhenObjectArrives(Action<CarryablesSocket> onArrived)
        {
            var notified = new HashSet<CarryablesSocket>();
            while (true)
            {
                if (Sockets != null)
                {
                    foreach (var socket in Sockets)
                    {
                        if (socket == null) continue;
                        if (socket.Payload == null)
                        {
                            notified.Remove(socket);
                        }
                        else if (notified.Add(socket))
                        {
                            onArrived?.Invoke(socket);
                        }
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// The provider's socket: its first one, or the first among its children.
        /// </summary>
        public CarryablesSocket CarryablesSocket => Sockets != null && Sockets.Count > 0 && Sockets[0] != null ? Sockets[0] : GetComponentInChildren<CarryablesSocket>();

        /// <summary>
        /// The sockets found on the object this provider serves, as its attractor set them.
        /// </summary>
        [NonSerialized] public CarryablesSocket[] LocalSockets = new CarryablesSocket[0];

        [SerializeField] public Transform socketAttachmentTransform;

        /// <summary>
        /// Where a held object sits: the set attachment point, else the provider itself.
        /// </summary>
        public Transform SocketAttachmentTransform => socketAttachmentTransform != null ? socketAttachmentTransform : transform;

        /// <summary>
        /// The objects held in the provider's sockets, in socket order.
        /// </summary>
        public List<GameObject> socketedCarryables
        {
            get
            {
                var held = new List<GameObject>();
                if (Sockets == null) return held;
                foreach (var socket in Sockets)
                {
                    if (socket != null && socket.Payload != null) held.Add(socket.Payload.gameObject);
                }
                return held;
            }
        }

        /// <summary>
        /// The resource type of the first container in the provider's sockets; with none,
        /// the default type (Oxygen), which is no ammunition.
        /// </summary>
        public ResourceType CheckPayloadType()
        {
            var socketObjects = new List<GameObject>();
            if (Sockets != null)
            {
                foreach (var socket in Sockets)
                {
                    if (socket != null) socketObjects.Add(socket.gameObject);
                }
            }
            foreach (var container in ContainersIn(socketObjects))
            {
                return container.ResourceType;
            }
            return default;
        }

        /// <summary>
        /// The resource held by the containers in <paramref name="socketObjects"/>.
        /// </summary>
        public static float GetPayload(List<GameObject> socketObjects)
        {
            var total = 0f;
            foreach (var container in ContainersIn(socketObjects))
            {
                total += container.Amount;
            }
            return total;
        }

        /// <summary>
        /// Takes up to <paramref name="amountWanted"/> from the containers in
        /// <paramref name="socketObjects"/>; answers the amount it got.
        /// </summary>
        public static float ConsumeResource(List<GameObject> socketObjects, float amountWanted)
        {
            if (amountWanted <= 0f) return 0f;
            var taken = 0f;
            foreach (var container in ContainersIn(socketObjects))
            {
                var take = Mathf.Min(container.Amount, amountWanted - taken);
                if (take <= 0f) continue;
                container.Amount -= take;
                taken += take;
                if (taken >= amountWanted) break;
            }
            return taken;
        }

        /// <summary>
        /// The socket holding <paramref name="carryable"/>, among the sockets that are active
        /// (or inactive) as asked.
        /// </summary>
        public static CarryablesSocket MatchSocketFromCarryable(GameObject carryable, bool active)
        {
            if (carryable == null) return null;
            foreach (var socket in UnityEngine.Object.FindObjectsOfType<CarryablesSocket>(!active))
            {
                if (socket.Payload != null && socket.Payload.gameObject == carryable) return socket;
            }
            return null;
        }

        /// <summary>
        /// Destroys a used-up resource container over the network, once this client owns it.
        /// </summary>
        public static IEnumerator DestroyResource(PhotonView view)
        {
            while (view != null && !view.IsMine)
            {
                yield return null;
            }
            if (view != null)
            {
                PhotonNetwork.Destroy(view.gameObject);
            }
        }

        private static IEnumerable<ResourceContainer> ContainersIn(List<GameObject> socketObjects)
        {
            if (socketObjects == null) yield break;
            foreach (var socketObject in socketObjects)
            {
                var socket = socketObject != null ? socketObject.GetComponent<CarryablesSocket>() : null;
                var container = socket != null && socket.Payload != null ? socket.Payload.GetComponent<ResourceContainer>() : null;
                if (container != null) yield return container;
            }
        }
    }
}
