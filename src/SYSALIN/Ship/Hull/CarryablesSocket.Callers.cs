using System;
using System.Collections;
using System.Collections.Generic;
using Gameplay.Carryables;
using Gameplay.SpacePlatforms;
using ResourceAssets;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// The socket's side for factories, terminals, loadouts and analytics: its id, its held
    /// object, direct inserts and removals, the clear and expiry timers, and the stat link to its
    /// parent.
    /// </summary>
    public partial class CarryablesSocket
    {
        /// <summary>
        /// The socket's id within its ship, as loadouts store it.
        /// </summary>
        [SerializeField] public int referenceId;

        /// <summary>
        /// Raised with the guid of each object the socket ejects.
        /// </summary>
        public UnityEvent<GUIDUnion> OnObjectEjected = new UnityEvent<GUIDUnion>();

        /// <summary>
        /// Called when the socket's carryable is cleared by the clear timer.
        /// </summary>
        public Action CarryableRemovalCallback;

        private Coroutine _expiryTimer;
        private Coroutine _clearTimer;

        public int ReferenceId => referenceId;

        public int Socket => referenceId;

        /// <summary>
        /// The orbit object this socket sits on.
        /// </summary>
        public OrbitObject parentObject => transform.parent != null ? transform.parent.GetComponentInParent<OrbitObject>() : null;

        /// <summary>
        /// Where held objects sit and leave from.
        /// </summary>
        public Transform Source => _carryableStoreTransform != null ? _carryableStoreTransform : transform;

        public IEnumerable<CarryableObject> CarryableObjects
        {
            get
            {
                if (Payload != null) yield return Payload;
            }
        }

        /// <summary>
        /// An open socket lets the crew interact with it.
        /// </summary>
        public bool Open
        {
            get => CurrentState == SocketState.Open;
            set => SetState(value ? SocketState.Open : SocketState.Closed);
        }

        public SocketPickup pickup => new SocketPickup(this);

        /// <summary>
        /// Every carryable socket under <paramref name="root"/>, inactive ones included.
        /// </summary>
        public static List<CarryablesSocket> GetCarryablesFixedSockets(GameObject root)
        {
            return root != null ? new List<CarryablesSocket>(root.GetComponentsInChildren<CarryablesSocket>(true)) : new List<CarryablesSocket>();
        }

        /// <summary>
        /// Sets the input and output roles and the state in one go.
        /// </summary>
        public void SetSocketState(bool isInputSocket, bool lockInput, bool isOutputSocket, bool lockOutput, SocketState fallbackState, SocketState state, bool notify)
        {
            IsInput = isInputSocket;
            IsOutput = isOutputSocket;
            if (notify || CurrentState != state)
            {
                SetState(state);
            }
        }

        /// <summary>
        /// Sets the input and output roles and the state, without locks.
        /// </summary>
        public void SetSocketState(bool isInputSocket, bool isOutputSocket, SocketState fallbackState, SocketState state, bool notify)
        {
            SetSocketState(isInputSocket, false, isOutputSocket, false, fallbackState, state, notify);
        }

        /// <summary>
        /// The carryable waiting to go into this socket once it is free.
        /// </summary>
        [NonSerialized] public CarryableObject QueuedObject;

        /// <summary>
        /// While set, the next one to take from the socket is turned away.
        /// </summary>
        [NonSerialized] public bool IsTakerBlocked;

        public void BlockNextTaker(bool block)
        {
            IsTakerBlocked = block;
        }

        /// <summary>
        /// Empties the socket so the next carryable can go in.
        /// </summary>
        public void FreeCarryablesSocket()
        {
            if (Payload != null)
            {
                ClearPayload();
            }
        }

        /// <summary>
        /// Puts <paramref name="carryable"/> into the socket at once, without an insert animation.
        /// </summary>
        public void InsertImmediate(CarryableObject carryable, bool notify)
        {
            if (carryable == null) return;
            var previous = carryable.Carrier;
            SetPayload(carryable);
            carryable.Carrier = this;
            if (notify)
            {
                OnAcquireCarryablePassthrough(this, carryable, previous);
            }
        }

        /// <summary>
        /// Lets go of the held object so a carrier can take it.
        /// </summary>
        public void RemoveToCarrier()
        {
            var payload = Payload;
            if (payload == null) return;
            ReleaseCarryable();
            ClearPayload();
            OnRemoveCarryablePassthrough(this, payload);
        }

        /// <summary>
        /// The held object is let go, as when it is used up or dropped.
        /// </summary>
        public void HandleDrop()
        {
            RemoveToCarrier();
        }

        public void ReturnHeldObject()
        {
            RemoveToCarrier();
        }

        public void RegisterForUseStatUpdates()
        {
            if (StatCollectionParent != null)
            {
                StatCollectionParent.RegisterStatCollection(statCollection);
            }
        }

        public void UnregisterForUseStatUpdates()
        {
            if (StatCollectionParent != null)
            {
                StatCollectionParent.UnregisterStatCollection(statCollection);
            }
        }

        /// <summary>
        /// After <paramref name="delay"/> seconds: <paramref name="preClear"/>, then
        /// <paramref name="onClear"/>.
        /// </summary>
        public void SetCarryableClear(float delay, Action onClear, Action preClear)
        {
            if (_clearTimer != null) StopCoroutine(_clearTimer);
            _clearTimer = StartCoroutine(RunAfter(delay, () =>
            {
                _clearTimer = null;
                preClear?.Invoke();
                onClear?.Invoke();
            }));
        }

        /// <summary>
        /// The clear timer's end: the held carryable is destroyed on every client.
        /// </summary>
        public void CarryableDestroyOnClearChange()
        {
            RunDestroyCarryableSynced();
        }

        public void CarryableOnClear()
        {
            CarryableRemovalCallback?.Invoke();
        }

        /// <summary>
        /// Shows the socket as free again once its carryable was cleared.
        /// </summary>
        public void RpcSetSocketUIAfterCarryableClear()
        {
            SetState(SocketState.Open);
        }

        public void OnProcessingTimerCompleted()
        {
            StopExpiryTimer();
        }

        /// <summary>
        /// Runs the expiry timer: after <paramref name="duration"/> less <paramref name="elapsed"/>
        /// seconds, <paramref name="onExpired"/> and then <paramref name="onEnd"/>.
        /// </summary>
        public void StartExpiryTimer<TProgress>(float duration, float elapsed, TProgress progressType, Action onExpired, Action onEnd)
        {
            StopExpiryTimer();
            _expiryTimer = StartCoroutine(RunAfter(Mathf.Max(0f, duration - elapsed), () =>
            {
                _expiryTimer = null;
                onExpired?.Invoke();
                onEnd?.Invoke();
            }));
        }

        public void StopExpiryTimer()
        {
            if (_expiryTimer != null)
            {
                StopCoroutine(_expiryTimer);
                _expiryTimer = null;
            }
        }

        private static IEnumerator RunAfter(float seconds, Action action)
        {
            if (seconds > 0f) yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
