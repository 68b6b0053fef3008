using Gameplay.Carryables;
using SYSALIN.Objects;
using SYSALIN.Ship.Shield;
using UnityEngine.Events;

namespace SYSALIN.Ship.Hull
{
    public partial class CarryablesSocket
    {
        private UnityEvent _onAcquire;
        private UnityEvent _onRemove;

        /// <summary>
        /// The shield direction this socket was last found to cover.
        /// </summary>
        [System.NonSerialized]
        public ShieldDirection CachedShieldDirection;

        /// <summary>
        /// Raised each time the socket acquires a carryable.
        /// </summary>
        public UnityEvent onAcquire
        {
            get
            {
                if (_onAcquire == null)
                {
                    var unityEvent = new UnityEvent();
                    _onAcquire = unityEvent;
                    OnAcquireCarryable += (carrier, carryable, previousCarrier) => unityEvent.Invoke();
                }
                return _onAcquire;
            }
        }

        /// <summary>
        /// Raised each time a carryable leaves the socket.
        /// </summary>
        public UnityEvent onRemove
        {
            get
            {
                if (_onRemove == null)
                {
                    var unityEvent = new UnityEvent();
                    _onRemove = unityEvent;
                    OnRemoveCarryable += (carrier, carryable) => unityEvent.Invoke();
                }
                return _onRemove;
            }
        }

        public bool IsEmpty => !IsFull;

        /// <summary>
        /// The carryable the socket holds; null when empty.
        /// </summary>
        public CarryableObject Carryable => Payload;
    }
}
