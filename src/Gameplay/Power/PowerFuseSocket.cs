using System;
using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// A reactor's fuse socket: tells when a fuse goes in or comes out of its carryables socket.
    /// </summary>
    public class PowerFuseSocket : MonoBehaviour
    {
        [SerializeField] public CarryablesSocket socket;

        public event Action OnAcquireCarryable;
        public event Action OnRemoveCarryable;

        /// <summary>
        /// True while a fuse sits in the socket.
        /// </summary>
        public bool HasFuse => socket != null && socket.Payload != null;

        public void Awake()
        {
            if (socket == null)
            {
                socket = GetComponent<CarryablesSocket>();
            }
            if (socket != null)
            {
                socket.OnAcquireCarryable += FuseInserted;
                socket.OnRemoveCarryable += FuseRemoved;
            }
        }

        public void OnDestroy()
        {
            if (socket != null)
            {
                socket.OnAcquireCarryable -= FuseInserted;
                socket.OnRemoveCarryable -= FuseRemoved;
            }
        }

        public void FuseInserted(ICarrier carrier, CarryableObject fuse, ICarrier previousCarrier)
        {
            OnAcquireCarryable?.Invoke();
        }

        public void FuseRemoved(ICarrier carrier, CarryableObject fuse)
        {
            OnRemoveCarryable?.Invoke();
        }
    }
}
