/*
 * Lets batteries placed in this object's carryable sockets boost a shield module. Awake collects
 * the socket proxies, OnEnable subscribes to their add and remove callbacks, and OnDisable and
 * OnDestroy unsubscribe. Each add or remove re-evaluates the boost from whether the first socket
 * is full, starts or stops transmission on every inserted battery, sets the module's
 * IsBoosterBatteryOn flag, and then raises OnSocketPayloadInserted or OnSocketPayloadRemoved.
 * FixedUpdate copies the shield's charge percentage into each inserted battery every physics step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Shield;
using Gameplay.Carryables;
using Gameplay.CompositeWeapons;
using Gameplay.Utilities;
using UnityEngine;
using Hull = SYSALIN.Ship.Hull;
using Interactions;


namespace SYSALIN.Ship.Modules.Shield
{
	using Object = UnityEngine.Object;

	public class ShieldBatteryLoader : MonoBehaviour, IModifierSource
	{
		/// <summary>
		/// Raised only when the added payload is a PowerResourceContainer, whereas removal is
		/// raised for any payload.
		/// </summary>
		public Action<Hull.CarryablesSocket, ResourceContainer> OnSocketPayloadInserted;

		public Action<Hull.CarryablesSocket> OnSocketPayloadRemoved;


		public CarryablesSocketProvider _socketProvider;

		public List<SocketCallbackProxy> _sockets;
		
		[SerializeField]
		public ShieldModule shieldModule;
		[SerializeField]
		public float rechargeRateBoost;
		[SerializeField]
		public float batteryConsumptionRate;

		public readonly List<ShieldDamagable> _shieldBeingBoosted= new List<ShieldDamagable>();

		public ShieldSystem shieldSystem;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake()
		{
			_socketProvider= GetComponent<CarryablesSocketProvider>();

			// Unity runs Awake before the first OnEnable, so the socket list exists when the
			// handlers are attached.
			_sockets=_socketProvider.FindSocketsInSelf();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDestroy()
		{
			// Removing a handler that is not attached has no effect, so unsubscribing in both
			// OnDisable and OnDestroy does not fail.
			foreach (var socket in _sockets)
			{
				socket.OnPayloadAdded -= OnSocketPayloadAdded;
				socket.OnPayloadRemoved -= OnRemoveCarryable;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEnable()
		{
			foreach (var socket in _sockets)
			{
				socket.OnPayloadAdded += OnSocketPayloadAdded;
				socket.OnPayloadRemoved += OnRemoveCarryable;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDisable()
		{
			foreach (var socket in _sockets)
			{
				socket.OnPayloadAdded -= OnSocketPayloadAdded;
				socket.OnPayloadRemoved -= OnRemoveCarryable;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DirectionUpdate()
		{
			foreach (var load in GetInsertedBatteries())
			{
				load.directionUpdate= shieldSystem.CurrentDirection;
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FixedUpdate()
		{
			foreach(var batteryLoader in GetInsertedBatteries())
			{
				batteryLoader.ChargeFillAmount = shieldModule.ShieldChargePercentage;
				batteryLoader.UpdateSpeedBoost();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRemoveCarryable(SocketCallbackProxy socketProxy)
		{
			UpdateBoostCondition();
			
			OnSocketPayloadRemoved?.Invoke(socketProxy.socket);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnSocketPayloadAdded(SocketCallbackProxy socketProxy)
		{
			UpdateBoostCondition();
			
			if(socketProxy.socket.Payload is PowerResourceContainer powerResourceContainer)
			{
				OnSocketPayloadInserted?.Invoke(socketProxy.socket, powerResourceContainer);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UpdateBoostCondition()
		{
			// Only the first socket decides: if it is full, boosts turn on, otherwise they turn
			// off, whatever the other sockets hold.
			ToggleBoosts(_sockets[0].socket.IsFull);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerable<PowerResourceContainer> GetInsertedBatteries()
		{
			foreach(var socketProxy in _sockets)
			{
				if( socketProxy.socket.Payload is PowerResourceContainer powerResource)
				{
					yield return powerResource;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ToggleBoosts(bool turnOn)
		{
			// doing this to prevent MakeProposal from activating the boost when no battery is inserted. 
			if(turnOn && !GetInsertedBatteries().Any())
				return;
				
			var resourceContainers = GetInsertedBatteries();
			
			if(turnOn)
			{
				foreach(var resource in resourceContainers)
				{
					resource.StartTransmitting();
				}
			}
			else
			{
				foreach(var resource in resourceContainers)
				{
					resource.StopTransmitting();
				}
			}
				
			if(turnOn)
			{
				// Switching off always writes false, while switching on is blocked above when no
				// battery is inserted.
				shieldModule.IsBoosterBatteryOn= true;
			}
			else
			{
				shieldModule.IsBoosterBatteryOn= false;
			}
		}
	}
}
