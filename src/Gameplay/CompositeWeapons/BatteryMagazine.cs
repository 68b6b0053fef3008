/*
 * Runs a weapon magazine whose shots are paid for from charge held in socketed carryables instead
 * of a loaded bullet count. Awake finds sockets through socketProvider's arrival coroutine, wraps
 * each in a SocketCallbackProxy kept in _socketCallbackReferences, and drops it through
 * OnRemoveCarryable when that proxy loses authority. Each shot costs ammoChargeConsumption divided
 * by AmmoConsumptionEfficiency, which Init creates, so Init must run before any charge check.
 * TriggerFire checks CanFire, plays the fire effects, raises OnTriggerChargedFire and then draws
 * charge through ConsumeAmmo, which does nothing on clients.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Object;
using Gameplay.CompositeWeapons;
using Gameplay.Utilities;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Events;

namespace Gameplay.CompositeWeapons
{
	public partial class BatteryMagazine : WeaponMagazine, IMultiPhotonViewDependant, ISocketedWeaponMagazine
	{
		[SerializeField]
		public float ammoChargeConsumption = 1;

		[SerializeField]
		public List<PhotonView> extraPhotonViews = new List<PhotonView>();

		public event Action<CarryablesSocket, ResourceContainer> OnSocketPayloadInserted;
		public event Action<CarryablesSocket> OnSocketPayloadRemoved;
		public event Action OnMagazineUpdate;
		public event Action OnTriggerChargedFire;

		public List<SocketCallbackProxy> _socketCallbackReferences = new List<SocketCallbackProxy>();

		public CarryablesSocketProvider socketProvider;
		
		public ModifiableFloat AmmoConsumptionEfficiency;

		/// <summary>
		/// Charge drawn per shot. For example, ammoChargeConsumption 1 with efficiency 2 gives 0.5.
		/// </summary>
		public float ConsumedChargePerShot
		{
			get
			{
				return ammoChargeConsumption / AmmoConsumptionEfficiency.Value;
			}
		}

		public List<PhotonView> ExtraPhotonViews => extraPhotonViews;
		
		public List<SocketCallbackProxy> Sockets
		{
			get => _socketCallbackReferences;
			set => _socketCallbackReferences = value;
		}

		/// <summary>
		/// Clients always report charge here; only the non-client side sums the socket charge.
		/// </summary>
		public bool HasCharge => IsClient || HasBatteryCharge();

		public override void Init(CompositeWeaponModule module)
		{
			base.Init(module);
			
			AmmoConsumptionEfficiency = new ModifiableFloat(Stats, CommonModifierNames.AmmunitionConsumptionEfficiency, 1.0f);
		}

		public void Awake()
		{
			StartCoroutine(socketProvider.NotifySocketWhenObjectArrives(socketable =>
			{
				// A socket already tracked by its linked GameObject is skipped, so a repeat
				// arrival adds no second proxy or listener.
				if (_socketCallbackReferences.Exists(proxy => proxy.LinkedSocket == socketable.gameObject))
					return;

				var socketProxy = CarryablesSocketProvider.SetupSocketProxy(socketable.gameObject, CheckSocketAmmoPayload);

				_socketCallbackReferences.Add(socketProxy);
				var proxyAuthLost = new UnityAction(() => { OnRemoveCarryable(socketProxy); });
				socketProxy.AuthorityLostEvent.AddListener(proxyAuthLost);
				
				// socketedCarryables is the list that HasBatteryCharge sums and ConsumeAmmo draws
				// from.
				socketProvider.socketedCarryables.Add(socketProvider.CurrentCarryable?.gameObject);
			}));
		}

		public void Start()
		{
			if (socketProvider == null)
				return;

			var currentCarryable = socketProvider.CurrentCarryable;
			
			if (currentCarryable == null)
				return;
			
			OnSocketPayloadAdded(_socketCallbackReferences[socketProvider.CurrentSocketIndex]);

			var payloadSocket = currentCarryable.GetComponentInChildren<PayloadSocket>();
			payloadSocket.PayloadAddedEvent.AddListener(resourceContainer =>
			{
				var currentSocket = _socketCallbackReferences.Find(proxy =>
					proxy.LinkedSocket == socketProvider.CurrentSocketed.gameObject);
				
				OnSocketPayloadInserted?.Invoke(currentSocket.LinkedSocket.GetComponent<CarryablesSocket>(), resourceContainer);
			});
		}

		public void OnRemoveCarryable(SocketCallbackProxy socketProxy)
		{
			if (_socketCallbackReferences.Exists(sock => sock == socketProxy))
			{
				_socketCallbackReferences.Remove(socketProxy);
			}

			// The update is raised only while other sockets remain, so removing the last socket
			// raises none.
			if (_socketCallbackReferences.Count > 0 && !HasBatteryCharge())
			{
				OnMagazineUpdate?.Invoke();
			}
			
			OnSocketPayloadRemoved?.Invoke(socketProxy.LinkedSocket.GetComponent<CarryablesSocket>());
		}

		public void OnSocketPayloadAdded(SocketCallbackProxy socketProxy)
		{
			// We don't control this
			if (IsClient)
				return;

			if (_socketCallbackReferences.Exists(sock => sock == socketProxy))
				return;
			
			socketProxy.AuthorityLostEvent.AddListener(() => { OnRemoveCarryable(socketProxy); });
			_socketCallbackReferences.Add(socketProxy);

			if (!HasBatteryCharge())
			{
				OnMagazineUpdate?.Invoke();
			}
			
			var payloadSocket = socketProxy.LinkedSocket.GetComponent<PayloadSocket>();
			payloadSocket.PayloadAddedEvent.AddListener(resourceContainer =>
			{
				OnSocketPayloadInserted?.Invoke(socketProxy.LinkedSocket.GetComponent<CarryablesSocket>(), resourceContainer);
			});
		}

		public bool HasBatteryCharge()
		{
			var totalCharge = 0.0f;
			
			// With no sockets the total stays 0, which is below Epsilon, so this returns false.
			if (_socketCallbackReferences == null || _socketCallbackReferences.Count <= 0)
				return totalCharge >= Mathf.Epsilon;

			totalCharge = CarryablesSocketProvider.GetTotalResources(new List<GameObject>(socketProvider.socketedCarryables));

			// For example, 0.4 charge against 0.5 per shot reports no charge.
			return totalCharge >= ConsumedChargePerShot;
		}
		
		public void ConsumeAmmo()
		{
			if (IsClient)
				return;

			CarryablesSocketProvider.ConsumeResource(new List<GameObject>(socketProvider.socketedCarryables), ConsumedChargePerShot);

			// After a shot is drawn, listeners are told once the remaining charge can no longer
			// pay for another shot.
			if (_socketCallbackReferences != null && _socketCallbackReferences.Count > 0 && !HasBatteryCharge())
			{
				OnMagazineUpdate?.Invoke();
			}
		}

		public override bool TriggerFire(int projectilesShot)
		{
			if (_weaponModule == null)
				return false;

			var canFire = CanFire();
			if (canFire <= 0)
				return false;

			_weaponModule.PlayFireSound();
			TriggerChargedFire(null);
			OnTriggerChargedFire?.Invoke();
			ConsumeAmmo();

			return true;
		}

		public override int CanFire()
		{
			// Any recoil still pending blocks firing. Otherwise the magazine allows a full
			// MaxBulletsPerFire volley or nothing.
			if (recoilAmount > 0.0f)
				return 0;

			return HasBatteryCharge() ? MaxBulletsPerFire : 0;
		}
		
		/// <summary>
		/// Unity calls Reset when the component is reset in the editor, which restores the default
		/// ammunition type.
		/// </summary>
		public void Reset()
		{
			ammunitionType = AmmunitionType.Type1;
		}
	}
}
