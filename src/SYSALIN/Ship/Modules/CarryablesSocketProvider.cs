/*
 * Turns the acquire events of a list of carryable sockets into two provider-level callbacks. It
 * can also preset every socket from one inspector-set initial state. Awake copies the socket state
 * when useInitialState is set. OnEnable and OnDisable add and remove the same handler, so each
 * subscription is undone. Later, Start copies the input and output flags, again only when
 * useInitialState is set.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Objects;
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class CarryablesSocketProvider : MonoBehaviour
    {
        /// <summary>
        /// Copied onto every socket in Sockets: the state in Awake and the input/output flags in
        /// Start. The whole struct is ignored unless useInitialState is true.
        /// </summary>
        [SerializeField] public InitialState initialState;

        public List<CarryablesSocket> Sockets;

        public Action ItemEnteredSocket;
        public Action<ICarrier, CarryableObject, ICarrier> ItemEnteredSocketDetailed;

        [Serializable]
        public struct InitialState
        {
            public bool useInitialState;

            public SocketState state;

            public bool allowInput;
            public bool allowOutput;
        }

        public void Awake()
        {
            foreach (CarryablesSocket socket in Sockets)
            {
                if (initialState.useInitialState)
                {
                    socket.CurrentState = initialState.state;
                }
            }
        }

        public void OnEnable()
        {
            foreach (CarryablesSocket socket in Sockets)
            {
                socket.OnAcquireCarryable += SocketOnOnAcquireCarryable;
            }
        }

        public void OnDisable()
        {
            foreach (CarryablesSocket e in Sockets)
            {
                e.OnAcquireCarryable -= SocketOnOnAcquireCarryable;
            }
        }

        public void SocketOnOnAcquireCarryable(ICarrier newCarrier, CarryableObject carryable, ICarrier oldCarrier)
        {
            ItemEnteredSocket?.Invoke();
            // Both callbacks fire on every acquire, the plain one first, and the detailed one
            // passes the socket's arguments on unchanged.
            ItemEnteredSocketDetailed?.Invoke(newCarrier, carryable, oldCarrier);
        }

        public void Start()
        {
            // !(this) uses Unity's destroyed-object check, so a destroyed provider leaves the
            // socket flags untouched.
            if (!(this) || initialState.useInitialState == false)
                return;

            foreach (CarryablesSocket e in Sockets)
            {
                e.IsInput = initialState.allowInput;
                e.IsOutput = initialState.allowOutput;
            }
        }

        [ContextMenu("Find Sockets")]
        public void FindSockets()
        {
            // Appends the sockets of this object and its active children without clearing the list
            // first.
            Sockets.AddRange(GetComponentsInChildren<CarryablesSocket>());
        }
    }
}
