/*
 * A terminal module that reports carryables entering and leaving its child sockets through
 * CarryableInserted and CarryableRemoved. It also lists the abilities and the character state it
 * activates. Start subscribes to every child socket, then replays sockets that already hold a
 * payload, so listeners also see items placed before startup. OnPowerStateChange sets every socket
 * ready or disabled.
 */
using System;
using SYSALIN.Objects;
using SYSALIN.Ship.Abilities;
using SYSALIN.Ship.Hull;
using Gameplay.Carryables;
using Gameplay.Tags;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class TerminalModule : CellModule, IAbilityActivator
    {
        private Action<bool> _powerStateChanged;
        private Action<CarryableObject> _carryableInserted;
        private Action _carryableRemoved;

        public event Action<bool> PowerStateChanged
        {
            add => _powerStateChanged += value;
            remove => _powerStateChanged -= value;
        }

        public event Action<CarryableObject> CarryableInserted
        {
            add => _carryableInserted += value;
            remove => _carryableInserted -= value;
        }

        public event Action CarryableRemoved
        {
            add => _carryableRemoved += value;
            remove => _carryableRemoved -= value;
        }

        /// <summary>
        /// A new array is built on every read.
        /// </summary>
        public Type[] ActivatedAbilityTypes => new Type[]
        {
            typeof(RotateAsteroidScanner), typeof(RotateToPlanet), typeof(VoidJumpStabalizer)
        };

        public string[] ActivatedCharacterStates => new[]
        {
            Constants.k_ReturnMonitoringSystem_Ob
        };

        public override void Start()
        {
            base.Start();

            // true includes inactive sockets, so hidden ones are subscribed as well.
            foreach (var socket in GetComponentsInChildren<CarryablesSocket>(true))
            {
                socket.OnAcquireCarryable += OnSocketAcquireCarryable;
                socket.OnRemoveCarryable += OnSocketRemoveCarryable;
            }

            SetupSockets();
        }

        public void OnPowerStateChange(bool isOn)
        {
            foreach (var socket in GetComponentsInChildren<CarryablesSocket>(true))
            {
                socket.CurrentState = isOn ? SocketState.READY : SocketState.DISABLE;
            }
        }

        public void SetupSockets()
        {
            // Replays at most one filled socket per letter, in A, B, C order. Sockets are matched
            // by the last character of their name, so "SocketB" counts as B.
            foreach (char nameIndex in new[] { 'A', 'B', 'C' })
            {
                foreach (var socket in GetComponentsInChildren<CarryablesSocket>(true))
                {
                    // name[^1] throws for a socket with an empty name.
                    if (socket.name[^1] != nameIndex)
                        continue;

                    var c = socket.Payload;
                    if (!c)
                        continue;

                    // Calls the handler directly, so only CarryableInserted fires, with a null
                    // previous carrier.
                    OnSocketAcquireCarryable(socket, c, null);
                    break;
                }
            }
        }

        public void OnSocketAcquireCarryable(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier)
        {
            _carryableInserted?.Invoke(carryable);
        }

        public void OnSocketRemoveCarryable(ICarrier carrier, CarryableObject carryable)
        {
            _carryableRemoved?.Invoke();
        }
    }
}
