using System;
using SYSALIN.Ship.Hull;
using SYSALIN.Space;
using Gameplay.Carryables;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// Turns socket callbacks into actions that pass this proxy along, so a handler knows which
    /// socket raised them.
    /// </summary>
    public partial class SocketCallbackProxy
    {
        public CarryablesSocket socket;
        public Action<SocketCallbackProxy> OnAcquireCarryable;
        public Action<SocketCallbackProxy> OnRemoveCarryable;

        /// <summary>
        /// Raised when this client stops having authority over the socket.
        /// </summary>
        public UnityEngine.Events.UnityEvent AuthorityLostEvent = new UnityEngine.Events.UnityEvent();

        /// <summary>
        /// The game object of the socket the proxy stands for.
        /// </summary>
        public GameObject LinkedSocket => socket != null ? socket.gameObject : null;

        /// <summary>
        /// The socket itself, for displays that show it.
        /// </summary>
        public CarryablesSocket socketReference => socket;

        /// <summary>
        /// The carryable the socket holds.
        /// </summary>
        public SYSALIN.Objects.CarryableObject LoadedCarryable => socket != null ? socket.Payload : null;

        /// <summary>
        /// A payload arriving and leaving, under the names the loaders use.
        /// </summary>
        public event Action<SocketCallbackProxy> OnPayloadAdded
        {
            add => OnAcquireCarryable += value;
            remove => OnAcquireCarryable -= value;
        }

        public event Action<SocketCallbackProxy> OnPayloadRemoved
        {
            add => OnRemoveCarryable += value;
            remove => OnRemoveCarryable -= value;
        }

        /// <summary>
        /// Lets go of the carryable the socket holds.
        /// </summary>
        public void UnloadCarryable()
        {
            if (socket != null)
                socket.ReleaseCarryable();
        }

        public T GetComponent<T>()
        {
            return socket != null ? socket.GetComponent<T>() : default;
        }

        public void OnRemoveCarryablePassthrough(ICarrier carrier, SYSALIN.Objects.CarryableObject carryable)
        {
            OnRemoveCarryable?.Invoke(this);
        }

        public void OnAcquireCarryablePassthrough(ICarrier carrier, SYSALIN.Objects.CarryableObject carryable, ICarrier arg3)
        {
            OnAcquireCarryable?.Invoke(this);
        }
    }
}
