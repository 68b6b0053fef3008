using System;
using System.Collections.Generic;
using Gameplay.CompositeWeapons;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Audio;
using Photon.Pun;
using SYSALIN;
using SYSALIN.Profile;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Ship.Object;
using Unity.Mathematics;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The core concepts of this are:
	/// 1. The weapon has a certain amount of bullet loaded inside at any given time
	/// 2. The weapon has a reservoir of ammo, with a cap and an ammo consumption function per tick
	/// 3. The weapon can take in ammunition from users only in the form of Ammo Containers that contains a certain amount of  bullets
	/// 4. When the weapon has bullets loaded (from ammo containers), it can begin shooting
	/// 5. When a shot is fired, the magazine will reduce the ammo loaded by a shot
	/// 6. Starting a reload will attempt to draw up to `MaxLoadedBullet` from the ammo reservoir and the ammo containers attached (in order)
	/// 	from smallest to largest container size, with the smallest container being consumed first.
	/// 7. Only one reload can happen at a time
	/// </summary>
	public partial class BulletMagazine : WeaponMagazine, IPunSplitSerialize, IMultiPhotonViewDependant, IReceiveWeaponInput,
		ISocketedWeaponMagazine
	{
		public float MaxLoadedBullets = 1.0f;

		public float ReservoirCapacity = 10.0f;
		
		public float BulletCountForLowAmmoWarning;
		
		public ModifiableFloat ReloadTime = new ModifiableFloat(CommonModifierNames.WeaponReloadDurationMultiplier, 2.0f);
		public ModifiableFloat ReservoirTick = new ModifiableFloat(CommonModifierNames.WeaponAmmunitionReloadPerSecondMultiplier, 1.0f);
		public ModifiableFloat ActiveReloadThreshold = new ModifiableFloat(CommonModifierNames.WeaponActiveReloadThresholdMultiplier, 0.8f);

		public ModifiableFloat AmmoConsumptionEfficiency;


		[SerializeField]
		public float defaultTickTime = 1.0f;
		[SerializeField]
		public float reservoirRefillPerTick;
		[SerializeField]
		public bool consumeContainerWhenEmptied;
		[SerializeField]
		public List<PhotonView> extraPhotonViews = new List<PhotonView>();
		[SerializeField]
		public float activeReloadStart = 0.85f;
		[SerializeField]
		public float activeReloadSpeedMultiplier = 4.0f;
		[SerializeField]
		public float failReloadSpeedMultiplier = 2.5f;

		public float ammoLoaded;
		public float reservoirAmmoCount;

		public Action OnReloadStarted;
		public Action<bool> OnActiveReloadAttempt;
		public Action<bool> OnReloadCompleted;
		public Action OnTryFireWithoutAmmo;
		public Action OnTryStartReload;
		public Action OnSocketPayloadConsumed;


		public float AmmoRequiredForSingleShot
		{
			get
			{
				var bulletsRequired = 1.0f;

				return AmmoConsumedPerShot * bulletsRequired;
			}
		}

		public float AmmoCostCheckThreshold => AmmoRequiredForSingleShot - Mathf.Epsilon;

		public int AvailableShotsLeft => (int) (ammoLoaded / AmmoCostCheckThreshold);

		public event Action<CarryablesSocket, ResourceContainer> OnSocketPayloadInserted;
		public event Action<CarryablesSocket> OnSocketPayloadRemoved;
		public event Action OnMagazineUpdate;
		
		public float AmmoConsumedPerShot;

		public enum ActiveReloadState
		{
			NoAttempt,
			AttemptSuccess,
			AttemptFailed
		}
		
		public float _reloadProgress;
		public float _activeReloadMultiplier;
		public bool _succeededWithActiveReload;
		public bool _isReloading;
		public ActiveReloadState _currentActiveReloadState;
		public CarryablesSocketProvider _socketProvider;
		public List<SocketCallbackProxy> _sockets = new List<SocketCallbackProxy>();
		public Coroutine _socketCoroutine;
		public float _refillFromReservoirTimeStamp;
		private readonly HashSet<PayloadSocket> _consumeListenerSockets = new HashSet<PayloadSocket>();
		
		public float AmmoLoaded => ammoLoaded;
		public bool IsReloading => _isReloading;

		public float ReloadProgress
		{
			get => _reloadProgress;
		}

		public float ActiveReloadStart => activeReloadStart;

		public List<PhotonView> ExtraPhotonViews => extraPhotonViews;
		public List<SocketCallbackProxy> Sockets => _sockets;

		public float ReservoirAmmoCount => reservoirAmmoCount;

		public void Reset()
		{
			activeReloadStart = 0.7f;
			ReloadTime.BaseValue = (defaultTickTime + 0.9f) / 2;
		}

		public void Awake()
		{
#if UNITY_EDITOR
			ReloadSfx.TryGetAudioClip(out var _, $"{nameof(BulletMagazine)}<{gameObject.name}>.{nameof(ReloadSfx)}");
#endif
			_socketCoroutine = StartCoroutine(_socketProvider.NotifySocketWhenObjectArrives(socketable =>
			{
				if(_sockets.Exists(proxy => proxy.LinkedSocket == socketable.gameObject)) return;
				var socketProxy = CarryablesSocketProvider.SetupSocketProxy(socketable.gameObject, CheckSocketAmmoPayload);

				_sockets.Add(socketProxy);
				var proxyAuthLost = new UnityEngine.Events.UnityAction(() =>
				{
					if (_sockets.Exists(sock => sock == socketProxy))
					{
						_sockets.Remove(socketProxy);
						if (!IsReloading)
						{
							OnMagazineUpdate?.Invoke();
						}
					}
				});
				socketProxy.AuthorityLostEvent.AddListener(proxyAuthLost);
			}));

			AmmoConsumptionEfficiency = new ModifiableFloat(Stats, CommonModifierNames.AmmunitionConsumptionEfficiency, 1.0f);
		}

		public void Start()
		{
			if (ammoLoaded < AmmoRequiredForSingleShot)
			{
				_refillFromReservoirTimeStamp = Time.time;
			}
			
			if (_socketProvider != null)
			{
				var currentCarryable = _socketProvider.CurrentCarryable;

				if (currentCarryable != null)
				{
					var payloadSocket = currentCarryable.GetComponentInChildren<PayloadSocket>();
					payloadSocket.PayloadAddedEvent.AddListener(resourceContainer =>
					{
						var currentSocket = _sockets.Find(proxy =>
							proxy.LinkedSocket == _socketProvider.CurrentSocketed.gameObject);
						
						OnSocketPayloadInserted?.Invoke(currentSocket.LinkedSocket.GetComponent<CarryablesSocket>(), resourceContainer);
					});
				}
			}
		}

		public void OnDestroy()
		{
			PlayerInputReciever.UnregisterPlayerWeaponActionReciever(this);
			if (_socketCoroutine != null)
			{
				StopCoroutine(_socketCoroutine);
				_socketCoroutine = null;
			}
		}
		
		public void FixedUpdate()
		{
			if (IsReloading)
			{
				ReloadUpdate();
			}
			else
			{
				ReservoirUpdate();
			}
		}

		public override void Init(CompositeWeaponModule module)
		{
			base.Init(module);
			PlayerInputReciever.RegisterPlayerWeaponActionReciever(this);
			
			reservoirAmmoCount = ReservoirCapacity;
			MaxLoadedBullets = MaxLoadedBullets == 0 ? CompositeWeaponModule.MagazineDefaultCapacity : MaxLoadedBullets;
			AmmoConsumedPerShot = 1.0f;

			if (CompositeWeaponModule != null && CompositeWeaponModule.barrelList.Count > 0)
			{
				for (var barrelIndex = 0; barrelIndex < CompositeWeaponModule.barrelList.Count; barrelIndex++)
				{
					var barrel = CompositeWeaponModule.barrelList[barrelIndex];
					var barrelPrefab =
						CompositeWeaponModule.PairedWeaponModule.attachmentInfo.Barrels[barrelIndex].prefab.GetComponent<WeaponBarrelBase>();
					var barrelAmmoConsumed = 1.0f;
					if (ObjectDatabase.Instance.GetObject(barrelPrefab is CustomizableWeaponBarrel cwb
						? cwb.ItemId
						: barrelPrefab.name) is ModuleCore core)
					{
						barrelAmmoConsumed = GameManager.Instance.GetProfileStatWithDefault(core, CommonModifierNames.AmmunitionConsumedPerShot, 1.0f);
					}

					AmmoConsumedPerShot = Mathf.Max(AmmoConsumedPerShot, barrelAmmoConsumed);
					
					if (barrel._bulletComponent is PooledBullet pooledBullet)
					{
						
						var bulletCount = GameManager.Instance.GetProfileStatWithDefault(barrelPrefab as CustomizableWeaponBarrel, CommonModifierNames.Ammunition, 0f);
					
						reservoirAmmoCount -= Mathf.Max(bulletCount, pooledBullet.ReservedPoolSize);
					}
				}
				reservoirAmmoCount = Mathf.Max(reservoirAmmoCount, 0f);
			}

			defaultTickTime = ReservoirTick.BaseValue;

			reservoirRefillPerTick = ReservoirCapacity / CompositeWeaponModule.weaponDatabaseReference.GetCurrentCore().Ammunition * defaultTickTime;

			ReservoirTick.BaseValue = reservoirRefillPerTick;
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
			ammoLoaded -= AmmoConsumedPerShot;
			reservoirAmmoCount = Mathf.Max(reservoirAmmoCount - AmmoConsumedPerShot, 0f);

			recoilAmount += AmmoConsumedPerShot;

			return true;
		}

		public override int CanFire()
		{
			if (recoilAmount > 0.0f)
				return 0;

			if (ammoLoaded >= AmmoCostCheckThreshold)
			{
				// How much ammo it has loaded
				var availableShotsLeft = AvailableShotsLeft;
				
				// What the weapon needs when shot
				var maxBullets = Mathf.Max(AmmoConsumedPerShot, 1.0f);

				// Returns the minimum between ammo available and ammo required to shoot
				return Mathf.RoundToInt(Mathf.Min(maxBullets, availableShotsLeft));
			}

			return 0;
		}

		public void OnWeaponInput(WeaponActionType type, object data)
		{
			if(type != WeaponActionType.AltSecondary)
				return;
			
			if ((bool) data)
			{
				PerformReloadLogic();
			}
			else
			{
				if (IsReloading)
				{
					TryTriggerActiveReload();
				}
			}
		}

		public bool TryTriggerActiveReload()
		{
			if (!IsReloading)
				return false;
			
			if (_reloadProgress >= activeReloadStart)
			{
				_activeReloadMultiplier = activeReloadSpeedMultiplier;
				_currentActiveReloadState = ActiveReloadState.AttemptSuccess;
				OnActiveReloadAttempt?.Invoke(true);
				_succeededWithActiveReload = true;
			}
			else
			{
				_activeReloadMultiplier = failReloadSpeedMultiplier;
				_currentActiveReloadState = ActiveReloadState.AttemptFailed;
			}

			ReservoirTick.BaseValue = reservoirRefillPerTick;
			return true;
		}

		public void CompleteReload()
		{
			if (reservoirAmmoCount < Mathf.Epsilon)
			{
				_isReloading = false;
				return;
			}

			if (!PhotonNetwork.IsMasterClient)
			{
				_isReloading = false;
				return;
			}

			var availableSockets = GetSortedAmmoContainers();

			var ammoRequiredToCompleteReload = MaxLoadedBullets - ammoLoaded;

			foreach (var socketProxy in availableSockets)
			{
				var consumedAmmoFraction = CarryablesSocketProvider.ConsumeResource(new List<GameObject>
				{
					socketProxy.LinkedSocket
				}, ammoRequiredToCompleteReload);

				if (consumedAmmoFraction <= 0.0f)
					continue;
				
				ammoLoaded += consumedAmmoFraction;
				
				ammoRequiredToCompleteReload -= consumedAmmoFraction;

				if (socketProxy.LinkedSocket.TryGetComponent(out PayloadSocket socket))
				{
					if (socket.CheckIfToConsume())
					{
						consumeContainerWhenEmptied = true;
					}
					
					if (consumeContainerWhenEmptied && _consumeListenerSockets.Add(socket))
					{
						UnityEventHelper.AddRuntimePersistentListener(socket.ResourceEmptiedEvent, () =>
						{
							ConsumeContainer(socket);
							OnSocketPayloadConsumed?.Invoke();
						});
					}
				}
				// We can fill the magazine!
				if (ammoLoaded >= MaxLoadedBullets - Mathf.Epsilon)
					break;
			}

			if (_weaponModule != null)
			{
				FxManager.Instance.FireSfx(
					_weaponModule.CurrentFireSFXLocation ? _weaponModule.CurrentFireSFXLocation : gameObject,
					ReloadSfx, this);
			}
			
			if (_currentActiveReloadState == ActiveReloadState.AttemptSuccess)
			{
				reservoirAmmoCount = Mathf.Max(0f, reservoirAmmoCount - AmmoConsumedPerShot);
			}
			else if(ammoRequiredToCompleteReload > Mathf.Epsilon)
			{
				var actualReservoirConsumed = Mathf.Max(0f, ammoRequiredToCompleteReload - AmmoConsumedPerShot);
				reservoirAmmoCount = Mathf.Max(0f, reservoirAmmoCount - actualReservoirConsumed);
				ammoLoaded = Mathf.Clamp(ammoLoaded - AmmoConsumedPerShot, 0f, 100000f);
			}
			_isReloading = false;
			ReservoirTick.BaseValue = reservoirRefillPerTick;
			_refillFromReservoirTimeStamp = Time.time;
			
			ReloadTime.BaseValue = (ReloadTime.BaseValue + defaultTickTime) / 2;

			if (!IsReloading)
			{
				OnMagazineUpdate?.Invoke();
			}

			OnReloadCompleted?.Invoke(_succeededWithActiveReload);
		}

		public void ReadData(PhotonStream stream, PhotonMessageInfo info)
		{
			ammoLoaded = (float) stream.ReceiveNext();
			reservoirAmmoCount = (float) stream.ReceiveNext();
		}

		public void WriteData(PhotonStream stream, PhotonMessageInfo info)
		{
			stream.SendNext(ammoLoaded);
			stream.SendNext(Mathf.Max(0f, reservoirAmmoCount));
		}

		public void ReloadUpdate()
		{
			_reloadProgress += Time.fixedDeltaTime * (_activeReloadMultiplier + Mathf.Epsilon);

			if (!(_reloadProgress >= defaultTickTime)) 
				return;
			
			_reloadProgress = 0f;
			_activeReloadMultiplier = 1f;

			CompleteReload();

			if (_succeededWithActiveReload)
				_succeededWithActiveReload = false;
			_currentActiveReloadState = ActiveReloadState.NoAttempt;
		}

		public void ReservoirUpdate()
		{
			if (!_isReloading && ReservoirTick.Value < defaultTickTime)
			{
				ReservoirTick.BaseValue = Mathf.Min(defaultTickTime,
					ReservoirTick.BaseValue + Time.fixedDeltaTime / defaultTickTime);
			}
			
			if (reservoirAmmoCount >= MaxLoadedBullets - ammoLoaded)
			{
				_reloadProgress = 0.0f;
				return;
			}

			if (_currentActiveReloadState != ActiveReloadState.NoAttempt)
				return;

			if (Time.time - _refillFromReservoirTimeStamp < ReservoirTick.Value)
				return;
				
			reservoirAmmoCount = Mathf.Clamp(reservoirAmmoCount + reservoirRefillPerTick, 0f, ReservoirCapacity);
			_refillFromReservoirTimeStamp = Time.time;
		}

		public List<SocketCallbackProxy> GetSortedAmmoContainers()
		{
			if (_sockets == null || _sockets.Count == 0)
				return new List<SocketCallbackProxy>();
			
			// Get sockets with containers
			var containers = new List<SocketCallbackProxy>();
			
			foreach (var socket in _sockets)
			{
				var socketProvider = socket.GetComponent<CarryablesSocketProvider>();
					
				if(socketProvider.CheckPayloadType().IsAmmunition())
					containers.Add(socket);
			}

			// Sort containers
			containers.Sort((x, y) =>
			{
				var xPayload = CarryablesSocketProvider.GetPayload(new List<GameObject>(){x.LinkedSocket});
				var yPayload = CarryablesSocketProvider.GetPayload(new List<GameObject>(){y.LinkedSocket});

				return xPayload.CompareTo(yPayload);
			});
			
			return containers;
		}
		
		public int AmmoContainerCount()
		{
			if (_sockets == null || _sockets.Count <= 0)
				return 0;

			var numContainers = _sockets.Count;

			foreach (var socket in _sockets)
			{
				if (CarryablesSocketProvider.GetPayload(new List<GameObject>() { socket.LinkedSocket }) < Mathf.Epsilon)
				{
					numContainers -= 1;
				}
			}

			return numContainers;
		}

		public void PerformReloadLogic()
		{
			if (_isReloading)
			{
				if (_currentActiveReloadState == ActiveReloadState.AttemptFailed)
					return;

				_succeededWithActiveReload = _reloadProgress >=  activeReloadStart;
			}
			else
			{
				_isReloading = true;
				
				_reloadProgress = 0.0f;
					
				// Possibility of filling up just enough from container
				if(MaxLoadedBullets * ActiveReloadThreshold.Value  - ammoLoaded <= 0.0f)
				{
					if (_weaponModule != null)
					{
						FxManager.Instance.FireSfx(
							_weaponModule.CurrentFireSFXLocation
								? _weaponModule.CurrentFireSFXLocation
								: gameObject,
							ReloadSfx, this);
					}
				}

				_activeReloadMultiplier = 1f;
			}
		}

		public void ConsumeContainer(CarryablesSocket socket)
		{
			if (socket.GetComponent<PayloadSocket>() is PayloadSocket carryPayload)
			{
				if (carryPayload.GetCarryContainer().carryPayload.resourceType.IsAmmunition())
				{
					var resourceContainers = carryPayload.ResourceContainers;
					
					var active = resourceContainers.transform.gameObject.activeSelf;

					if (!active)
					{
						// Redirect vfx to player hand instead
						
						FxManager.Instance.PlayVfx(vfx, 
							_weaponModule.HasSocketAttached() ? (_weaponModule.GetCarryablesSocket() as AttachableSocket)._currentlyAttachedTo.relatedCarryable.owner.transform : transform);
					}
					
					foreach (var carryContainer in resourceContainers)
					{
						var matchedSocket = CarryablesSocketProvider.MatchSocketFromCarryable(carryContainer.gameObject, active);

						if (matchedSocket != null)
						{
							matchedSocket.HandleDrop();
						}
						else
						{
							if (!active)
								carryPayload.RemoveFromSocket();
						
							//Reset the container so other players dont see it
						
							carryContainer.ResetCarryable();
							carryContainer.StopAsyncSync();
						
							if (!carryContainer.TryGetComponent(out PhotonView carryContainerView)) continue;
							
							if (carryContainerView.IsSceneView)
							{
								carryContainerView.TransferOwnership(PhotonNetwork.MasterClient);
								ShipPhotonObject.LocalDestroyPhotonViewScene(carryContainerView);
							}
						
							StartCoroutine(CarryablesSocketProvider.DestroyResource(carryContainerView));
						}
					}
					
					// Return unused ammo
					var returnedContainer = carryPayload.GetCarryContainer();
					returnedContainer.Drop();

					var extraAmmo = returnedContainer.GetPayload();

					if (extraAmmo > 0.0f)
					{
						var ammoOver = ammoLoaded + extraAmmo - MaxLoadedBullets;
						
						if (ammoOver > 0.0f)
						{
							reservoirAmmoCount = Mathf.Clamp(reservoirAmmoCount - ammoOver, 0, ReservoirCapacity);
						}
					}
				}
			}
		}
	}
}
