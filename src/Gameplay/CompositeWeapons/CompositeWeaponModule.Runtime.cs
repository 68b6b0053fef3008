using System;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using SYSALIN.Space;
using UnityEngine;
using Player = Photon.Realtime.Player;

namespace Gameplay.CompositeWeapons
{
	/// <summary>
	/// The turret's runtime side: firing state and salvos, barrels, targeting data for the auto
	/// turret, stats lookups and the input button bits.
	/// </summary>
	public partial class CompositeWeaponModule
	{
		/// <summary>
		/// What the turret knows about its surroundings, filled on first read.
		/// </summary>
		public class TurretBlackboard
		{
			public SpaceCraft CachedSelfSpaceCraft;
		}

		/// <summary>
		/// The prefabs each barrel slot of a weapon was built from.
		/// </summary>
		public class AttachmentInfo
		{
			public class Slot
			{
				public GameObject prefab;
			}

			public List<Slot> Barrels = new();
		}

		/// <summary>
		/// The weapon's core as read for its magazine: the ammunition a full reservoir holds.
		/// </summary>
		public class WeaponCoreInfo
		{
			public float Ammunition = MagazineDefaultCapacity;
		}

		/// <summary>
		/// Reads the weapon's core from the module's data.
		/// </summary>
		public class WeaponDatabaseReference
		{
			public CompositeWeaponModule Module;

			public WeaponCoreInfo GetCurrentCore()
			{
				var info = new WeaponCoreInfo();
				var magazine = Module != null ? Module.MagazineModule as BulletMagazine : null;
				if (magazine != null && magazine.MaxLoadedBullets > 0)
					info.Ammunition = magazine.MaxLoadedBullets;
				return info;
			}
		}

		/// <summary>
		/// Tells when the weapon's salvos start and stop.
		/// </summary>
		public class FireEvents
		{
			public event Action OnFireStartedEvent;
			public event Action OnFireStoppedEvent;

			public void RaiseFireStarted() => OnFireStartedEvent?.Invoke();

			public void RaiseFireStopped() => OnFireStoppedEvent?.Invoke();
		}

		/// <summary>
		/// Tells of each shot.
		/// </summary>
		public class ShotEvents
		{
			public UnityEngine.Events.UnityEvent onFireTriggered = new UnityEngine.Events.UnityEvent();
		}

		/// <summary>
		/// How far the turret's seat is stretched, along its two axes.
		/// </summary>
		public struct StretchUV
		{
			public float U;
			public float V;

			public StretchUV(float u, float v)
			{
				U = u;
				V = v;
			}

			public static implicit operator Vector2(StretchUV stretch) => new Vector2(stretch.U, stretch.V);
		}

		/// <summary>
		/// The fire buttons as a remote player holds them.
		/// </summary>
		public class WeaponInputState
		{
			public bool Fire1Pressed;
			public bool Fire2Pressed;
		}

		/// <summary>
		/// Seconds the trigger must be held for a held shot, for every weapon.
		/// </summary>
		public static float HoldTriggerDownTime = 0.5f;

		/// <summary>
		/// Bullets a magazine holds when its prefab leaves the count at zero.
		/// </summary>
		public const float MagazineDefaultCapacity = 30f;

		public const byte PrimaryButtonBit = 1;
		public const byte SecondaryButtonBit = 2;
		public const byte TertiaryButtonBit = 4;

		[NonSerialized]
		public bool IsShooting;
		[NonSerialized]
		public bool IsShootingSecondary;
		[NonSerialized]
		public float ShotStartTimestamp;
		[NonSerialized]
		public float SecondaryShootStartTimestamp;

		/// <summary>
		/// Raised when a salvo starts and when it ends; the int is the number of barrels.
		/// </summary>
		public Action<int> OnSalvoStarted;
		public Action<int> OnSalvoEnded;

		/// <summary>
		/// Local offset between neighbouring barrels, used as a time offset when they fire in turn.
		/// </summary>
		public Vector3 DisplacementBetweenBarrels;

		public PointOfForce[] pointsOfForce = Array.Empty<PointOfForce>();

		public float maxRange = 100f;

		/// <summary>
		/// The 2D point the auto turret aims at while it has no target.
		/// </summary>
		public Vector2 idleState;

		[NonSerialized]
		public CompositeWeaponModule pairedWeaponModule;

		public WeaponEventPropagator WeaponPropagator;

		/// <summary>
		/// Name of the weapon as its element data calls it.
		/// </summary>
		public string elementName;

		/// <summary>
		/// Raised after the stats were rebuilt.
		/// </summary>
		public Action OnStatsUpdated;

		/// <summary>
		/// Raised with the new owner when the photon view changes hands.
		/// </summary>
		public Action<Player> OnOwnerChangedEvent;

		[NonSerialized]
		public bool mountForgiveness;

		public TurretBlackboard blackboard;

		public RotationMethod TurretMethod = RotationMethod.Local;

		/// <summary>
		/// Seconds the trigger must be held on this weapon before it counts as held down.
		/// </summary>
		public float TriggerDownTime = 0.2f;

		/// <summary>
		/// Set while a player on another client controls the weapon; its aim and fire buttons
		/// then come over the network.
		/// </summary>
		[NonSerialized]
		public bool IsPlayerMultiplayerControlled;

		[NonSerialized]
		public float AimYaw;

		[NonSerialized]
		public float AimPitch;

		public readonly WeaponInputState InputState = new WeaponInputState();

		/// <summary>
		/// Raised when outside power is applied (true) or taken off (false): the external power
		/// notice.
		/// </summary>
		public event Action<bool> OnPoweredOn
		{
			add => OnExternalPowerUp += value;
			remove => OnExternalPowerUp -= value;
		}

		/// <summary>
		/// The weapon asset the module was built from.
		/// </summary>
		public CompositeWeaponData WeaponData => CompositeDataRef?.Value;

		/// <summary>
		/// The seat's stretch at rest, which turning adds to.
		/// </summary>
		public StretchUV TargetStretch;

		/// <summary>
		/// The seat's stretch now, eased toward its target.
		/// </summary>
		public Vector2 Stretch;

		public WeaponPivot pivot => pivotRoot;

		private FireEvents cwPrefab;
		private ShotEvents onFireEvent;

		/// <summary>
		/// The weapon's salvo start and stop events.
		/// </summary>
		public FireEvents CWPrefab => cwPrefab ??= new FireEvents();

		/// <summary>
		/// The weapon's shot events; each salvo counts as a shot.
		/// </summary>
		public ShotEvents OnFireEvent => onFireEvent ??= new ShotEvents();

		/// <summary>
		/// The unit the weapon aims at: the first active target's.
		/// </summary>
		public OrbitObject Target => activeTargets.Count > 0 ? activeTargets[0].TargetedUnit : null;
		public AttachmentInfo attachmentInfo = new();
		public WeaponDatabaseReference weaponDatabaseReference => new WeaponDatabaseReference { Module = this };

		public TurretBlackboard Blackboard
		{
			get
			{
				blackboard ??= new TurretBlackboard();
				if (blackboard.CachedSelfSpaceCraft == null)
					blackboard.CachedSelfSpaceCraft = GetComponentInParent<SpaceCraft>();
				return blackboard;
			}
		}

		public Transform PortInstanceParent => transform.parent != null ? transform.parent : transform;

		public Faction SelfFaction => (Faction)Faction;

		public WeaponPivot pivotRoot => ActiveOutsideElementCollection.Pivot;

		public Transform GeometryTransform => pivotRoot != null ? pivotRoot.transform : transform;

		/// <summary>
		/// The active side's barrels, in slot order, without empty slots.
		/// </summary>
		public List<WeaponBarrelBase> barrelList
		{
			get
			{
				var barrels = ActiveOutsideElementCollection.Barrels;
				return barrels == null ? new List<WeaponBarrelBase>() : barrels.Where(b => b != null).ToList();
			}
		}

		public WeaponMagazine MagazineModule => InsideElementsCollection.Magazine;

		/// <summary>
		/// The weapon data the module was built from.
		/// </summary>
		public CompositeWeapon CompositeWeapon => CompositeDataRef?.Value?.Data;

		/// <summary>
		/// The other weapon of a double pivot pair, or this weapon when it stands alone.
		/// </summary>
		public CompositeWeaponModule PairedWeaponModule => pairedWeaponModule != null ? pairedWeaponModule : this;

		public WeaponFeederBase CurrentPhysicalWeapon => ActiveOutsideElementCollection.Feeder;

		public Player Owner => photonView != null ? photonView.Owner : PhotonNetwork.LocalPlayer;

		/// <summary>
		/// The sound of a shot, and the object it plays from; the module itself when none is set.
		/// </summary>
		public AudioClip FireSfx;
		public GameObject fireSfxLocation;

		public GameObject CurrentFireSFXLocation => fireSfxLocation;

		public void PlayFireSound()
		{
			FxManager.Instance.FireSfx(CurrentFireSFXLocation != null ? CurrentFireSFXLocation : gameObject, FireSfx, this);
		}

		/// <summary>
		/// The worn socket the weapon feeds from, if it has one.
		/// </summary>
		public Component GetCarryablesSocket() => GetComponentInChildren<AttachableSocket>();

		public bool HasSocketAttached()
		{
			var socket = GetComponentInChildren<AttachableSocket>();
			return socket != null && socket.IsAttached;
		}

		/// <summary>
		/// The container of that kind on the module's ship: on the module or one of its parents,
		/// else added to the ship's root.
		/// </summary>
		public T GetContainer<T>() where T : Component
		{
			var container = GetComponentInParent<T>();
			return container != null ? container : transform.root.gameObject.AddComponent<T>();
		}

		public void SignalStartSalvo()
		{
			OnSalvoStarted?.Invoke(barrelList.Count);
			CWPrefab.RaiseFireStarted();
			OnFireEvent.onFireTriggered.Invoke();
		}

		public void SignalEndSalvo()
		{
			OnSalvoEnded?.Invoke(barrelList.Count);
			CWPrefab.RaiseFireStopped();
		}

		/// <summary>
		/// Turns every pivot of the active side towards the 2D direction.
		/// </summary>
		public void SetLookDirection(Vector2 direction)
		{
			foreach (var pivot in PortInstanceParent.GetComponentsInChildren<WeaponPivot>())
			{
				pivot.SetLookDirection(direction);
			}
		}

		/// <summary>
		/// True when the weapon carries every one of the tags; a null or empty set is no match.
		/// </summary>
		public bool HasTags(IEnumerable<CsTag> tags)
		{
			if (tags == null)
				return false;

			var required = tags.Where(t => t != null).ToList();
			if (required.Count == 0)
				return false;

			var tagComponent = GetComponentInParent<TagComponent>();
			var owned = new HashSet<CsTag>();
			if (tagComponent != null)
				owned.UnionWith(tagComponent.Tags);
			if (CsTags != null)
				owned.UnionWith(CsTags);

			return required.All(owned.Contains);
		}

		/// <summary>
		/// Switches between the top and the bottom pivot's view.
		/// </summary>
		public void ChangeCameraMode()
		{
			TogglePivot();
		}

		public void ApplyWeaponEvent(WeaponEvent weaponEvent)
		{
			WeaponPropagator?.ApplyEvent(weaponEvent);
		}

		/// <summary>
		/// Deals the damage to the target's damageable part with this weapon's damage type,
		/// adjusted for the part's defense; invulnerable targets take nothing.
		/// </summary>
		public void ApplyDamage(IDamageReceiver target, float damage, WeaponHitInfo hitInfo, Vector3 point)
		{
			if (target == null || target.IsInvulnerable)
				return;

			var damageable = target.DamageableElement;
			if (damageable == null)
				return;

			var defense = hitInfo.DefenseType != null ? hitInfo.DefenseType : target.DefenseType;
			var multiplier = defense != null ? DamageType.GetDamageMultiplier(defense) : 1f;
			damageable.ApplyRawDamage(damage * multiplier, this);
		}

		public void ToggleMountForgiveness(bool enabled)
		{
			mountForgiveness = enabled;
		}

		/// <summary>
		/// The targets the turret's lock component holds, or none.
		/// </summary>
		public List<WeaponTarget> GetActiveTargets()
		{
			var targets = new List<WeaponTarget>();
			if (TargetLockComponent == null)
				TargetLockComponent = GetComponentInParent<SYSALIN.Ship.TargetLocking.TargetLockComponent>();
			if (TargetLockComponent != null)
				foreach (var targetLock in TargetLockComponent.TargetLocks)
					if (targetLock != null && targetLock.HasTarget)
						targets.Add(new WeaponTarget(targetLock.TargetObject.transform));
			return targets;
		}

		public List<StatBase> GetPivotStats(WeaponStatDescriptorRef descriptor) => GetStats(descriptor);

		public List<StatBase> GetProjectileStats(WeaponStatDescriptorRef descriptor) => GetStats(descriptor);

		public List<StatBase> GetScopeStats(WeaponStatDescriptorRef descriptor) => GetStats(descriptor);

		public static List<StatBase> GetStats(WeaponStatDescriptorRef descriptor)
		{
			var asset = descriptor?.Asset;
			return asset != null ? asset.BaseStats : new List<StatBase>();
		}

		/// <summary>
		/// Shots a second for a fire rate given in shots a minute.
		/// </summary>
		public float GetWeaponRateOfFire(ModifiableFloat rateOfFire)
		{
			return rateOfFire == null ? 0f : rateOfFire.Value / 60f;
		}

		/// <summary>
		/// Mounts the magazine and the mod rack of the weapon at their mount points.
		/// </summary>
		public void InstantiateInsideComponents(CompositeWeapon data)
		{
			var magazine = data.MagazineElement?.Value;
			if (magazine != null && MagazineMountPoint != null)
				InsideElementsCollection.Magazine = Instantiate(magazine, MagazineMountPoint.position, MagazineMountPoint.rotation, MagazineMountPoint);

			var modRack = data.ModRackElement?.Value;
			if (modRack != null && ModRackMountPoint != null)
				InsideElementsCollection.ModRack = Instantiate(modRack, ModRackMountPoint.position, ModRackMountPoint.rotation, ModRackMountPoint);
		}

		public bool ActionButtonOneState() => (buttonStates & PrimaryButtonBit) != 0;

		public bool ActionButtonTwoState() => (buttonStates & SecondaryButtonBit) != 0;

		public bool ActionButtonThreeState() => (buttonStates & TertiaryButtonBit) != 0;

		public void OnOwnerChanged(Player newOwner)
		{
			IsLocalOwned = newOwner != null && newOwner.IsLocal;
			OnOwnerChangedEvent?.Invoke(newOwner);
		}

		public void StatsUpdated()
		{
			OnStatsUpdated?.Invoke();
		}

		/// <summary>
		/// Fills the barrel slots and hands the built elements to this module; a new build starts
		/// on its top pivot.
		/// </summary>
		public void InitComponent()
		{
			IsTopActive = true;
			attachmentInfo.Barrels = barrelList
				.Select(b => new AttachmentInfo.Slot { prefab = b.gameObject })
				.ToList();
			InitWeaponElements();

			SetIsTopPivotActive(true, true);
		}
	}
}
