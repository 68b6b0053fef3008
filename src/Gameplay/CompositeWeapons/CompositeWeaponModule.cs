/*
 * Runs a composite weapon as a ship cell module. Start waits for CompositeDataRef to resolve,
 * registers the module with its container and calls LoadData. LoadData instantiates each part
 * under the mounts, wires the module's stats to the design's descriptors and adds the Double stat
 * group to the top pivot. One side, top or bottom, is active at a time and is synced over the
 * Photon stream. The master client picks targets and sends them by RPC. External power-ups add to
 * the damage multipliers and are recorded so they can be subtracted again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.TargetLocking;
using SYSALIN.Space;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Photon.Pun;
using Photon.Realtime;
using ResourceAssets;
using UI;
using UnityEngine;
using UnityEngine.Serialization;
using Player = Photon.Realtime.Player;
using SYSALIN.Client.Player.Interactions;

namespace Gameplay.CompositeWeapons
{
	public partial class CompositeWeaponModule : CellModule,
		ITakeoverModule, IOnPhotonViewOwnerChange, IInRoomCallbacks, IModifierSource
	{
		/// <summary>
		/// ConstructWeapon parents instantiated parts under these mounts, and PrebuildWeapon
		/// destroys their children. Any child under BottomPivotMountPoint marks a double-pivot
		/// weapon in InstantiatePivot.
		/// </summary>
		public Transform TopPivotMountPoint;
		public Transform BottomPivotMountPoint;
		public Transform MagazineMountPoint;
		public Transform ModRackMountPoint;

		[Serializable]
		public class CompositeWeaponOutsideElements
		{
			public WeaponScope Scope;
			public WeaponFeederBase Feeder;
			public WeaponPivot Pivot;
			public WeaponCasing Casing;
			public WeaponBarrelBase[] Barrels;

			/// <summary>
			/// The order is Scope, Feeder, Pivot, Casing, then the barrels in array order. Unset
			/// slots are skipped, so the list can be empty.
			/// </summary>
			public List<WeaponElement> AsList()
			{
				List<WeaponElement> result = new();
				if (Scope != null)
					result.Add(Scope);

				if (Feeder != null)
					result.Add(Feeder);

				if (Pivot != null)
					result.Add(Pivot);

				if (Casing != null)
					result.Add(Casing);

				if (Barrels is { Length: > 0 })
					result.AddRange(Barrels);


				return result;
			}
		}

		public CompositeWeaponOutsideElements TopElementsCollection = new();
		public CompositeWeaponOutsideElements BottomElementsCollection = new();

		[SerializeField]
		public List<WeaponElement> _activeTopWeaponElements = new();
		[SerializeField]
		public List<WeaponElement> _activeBottomWeaponElements = new();


		/// <summary>
		/// Returns the stored list for the current side, not a copy, so changes made through it
		/// affect that side's list.
		/// </summary>
		public List<WeaponElement> ActiveWeaponElements
		{
			get
			{
				if(IsTopActive)
				{
					return _activeTopWeaponElements;
				}
				else
				{
					return _activeBottomWeaponElements;
				}
			}
		}

		[NonSerialized]
		public bool IsTopActive;

		/// <summary>
		/// Uses the same side choice as ActiveWeaponElements; because of it,
		/// ApplyElementModCollection gives mods only to the active side's outside parts.
		/// </summary>
		public CompositeWeaponOutsideElements ActiveOutsideElementCollection =>
			(IsTopActive) ? TopElementsCollection : BottomElementsCollection;

		[Serializable]
		public class CompositeWeaponInsideElements
		{
			public WeaponMagazine Magazine;
			public WeaponModRack ModRack;

			public List<WeaponElement> AsList()
			{
				List<WeaponElement> result = new();
				if (Magazine != null)
					result.Add(Magazine);

				if (ModRack != null)
					result.Add(ModRack);
				return result;
			}
		}

		public CompositeWeaponInsideElements InsideElementsCollection = new();

		public bool IsPlayerControlled = false;
		public TurretChair Chair;
		public AutoShootingTurretController AutoTurretController;

		public ITurretController TurretController;

		[UnityEngine.HideInInspector]
		public TargetLockComponent TargetLockComponent;

		public byte buttonStates { get; private set; }

		/// <summary>
		/// A new WeaponViewModel and activity are built on every read. The entry is shown only
		/// while the parent ship's Primary value is true.
		/// </summary>
		public override ContextInfoViewModel ContextInfo
		{
			get
			{
				var weaponViewModel = new WeaponViewModel(this);
				return new ContextInfoViewModel()
				{
					Activities = new[]
					{
						new ActivityViewModel()
						{
							Title = "Use Turret",
							Description = string.Empty,
							ResetHotline = true,
							Icon = ResourcePackRef.GetResourceRef<UI.HUDUISettingsScriptable>().Data.P_UI_Sprite_Status_Icon_Round_Background,
							IsValid = new Live.Bool(true),
						}
					},
					Data = weaponViewModel,
					ShouldBeShown = Ship.Primary.Value
				};
			}
		}
		
		public ResourceAssets.CompositeWeaponDataRef CompositeDataRef;
		public OrbitObject ParentShip;

		public override Vector3 WorldPosition => GeometryTransform.position;

		public PipModifiableFloat Accuracy = new(1);

		public PipModifiableFloat FireRate = new(300);
		
		public PipModifiableFloat Damage = new(200);
		/// <summary>
		/// Shows the resolved asset's weapon description, or "-----" when the reference does not
		/// resolve.
		/// </summary>
		public override string DisplayName => CompositeDataRef.TryResolveValue<CompositeWeaponData>()?.Data.WeaponDescription ?? "-----";
		
		public DamageType DamageType => instantiatedDamageType;
		public bool IsTaken => Chair.HasOccupant;

		public ModifiableFloat Range = new(100);
		public ModifiableFloat ProjectileSpeed = new(25);
		public ModifiableFloat RotationSpeed = new(5);

		public bool primaryActionActive;
		public bool secondaryActionActive;
		public bool tetriaryActionActive;

		public List<PhotonView> extraPhotonViews;
		public int[] extraPhotonIds;

		public Action<bool> LocalControlledUpdate;
		public bool isLocalControlled;

		public List<WeaponTarget> activeTargets = new();

		public Action<bool> LocalOwnedUpdated;
		public bool isLocalOwned = false;

		public bool IsDoublePivotWeapon = false;

		public Action OnTakeoverLocal;
		public Action OnTakeoverGlobal;

		/// <summary>
		/// The setter clears the current list before swapping it out. Assigning null, or the list
		/// to itself, therefore leaves it empty, and anyone holding the old list also sees it
		/// emptied. Listeners get the resulting list in every case.
		/// </summary>
		public List<WeaponTarget> ActiveTargets
		{
			get => activeTargets;
			set
			{
				activeTargets.Clear();
				if (value != null)
					activeTargets = value;

				OnActiveTargetsChanged?.Invoke(activeTargets);
			}
		}

		
		/// <summary>
		/// Setting the value also toggles mount forgiveness, and this happens before
		/// LocalControlledUpdate listeners run.
		/// </summary>
		public bool IsLocalControlled
		{
			get => isLocalControlled;
			set
			{
				isLocalControlled = value;

				ToggleMountForgiveness(value);

				LocalControlledUpdate?.Invoke(isLocalControlled);
			}
		}

		/// <summary>
		/// These are the per-module damage multipliers. ModifyInstantiatedDamageType and the
		/// power-up methods change them, and the DamageType property exposes them.
		/// </summary>
		public DamageType instantiatedDamageType = ScriptableObject.CreateInstance<DamageType>();

		public bool IsLocalOwned
		{
			get => isLocalOwned;
			set
			{
				isLocalOwned = value;

				LocalOwnedUpdated?.Invoke(isLocalOwned);
			}
		}

		public Action<List<WeaponTarget>> OnActiveTargetsChanged;

		public Action<bool> OnExternalPowerUp;

		public TakeoverChair TakeoverChair => Chair;

		public override PlayerControlledShip Ship => ParentShip.Ship as PlayerControlledShip;

		public const float MINIMUM_FIRE_RATE = 0.001f;

		public const float MINIMUM_RANGE = 0.001f;

		public Action OnTopActiveChanged;

		public override void Start()
		{
			// Setup waits until the data reference resolves. InitWeaponElements then runs on the
			// collections as they stand at that moment, before LoadData instantiates parts into
			// them.
			CompositeDataRef.OnResolve.CallWhenTrue(() =>
			{
				InitWeaponElements();
				this.GetContainer<CellModuleContainer>().AddCell(this);
				LoadData();
			});
		}

		/// <summary>
		/// Builds the top list from the top outside parts followed by the inside parts, and
		/// attaches each part to the module; the bottom list is not filled here. It finishes by
		/// assigning through the ActiveTargets setter, so OnActiveTargetsChanged fires.
		/// </summary>
		public void InitWeaponElements()
		{
			var elements = TopElementsCollection.AsList();
			var insideElements = InsideElementsCollection.AsList();
			elements.AddRange(insideElements);
			_activeTopWeaponElements = elements;
			foreach (var element in _activeTopWeaponElements)
			{
				element.AttachToShip(this);
			}

			ActiveTargets = GetActiveTargets();
		}

		public override void OnPhotonInstantiate(PhotonMessageInfo info)
		{
		}

		/// <summary>
		/// Overwrites the multiplier rather than adding to it. A later UnapplyExternalPowerUp still
		/// subtracts its recorded boosts from whatever value was set here.
		/// </summary>
		public void ModifyInstantiatedDamageType(SYSALIN.Client.Combat.DefenseType defenseType, float newMultiplier)
		{
			instantiatedDamageType._damageMultiplier[defenseType] = newMultiplier;
		}

		public override bool SerializeExtraData => true;

		public override Newtonsoft.Json.Linq.JObject ExtraJData
		{
			get
			{
				return base.ExtraJData;
			}
			set
			{
				base.ExtraJData = value;
			}
		}

		public T RetrieveCopyOfMainStat<T>(List<StatBase> stats, StatType type)
			where T : Gameplay.Utilities.ModifiablePrimitive

		{
			var matchingStat = stats.First(x => x.Type == (int)type);
			return matchingStat.Data.Copy<T>();
		}

		/// <summary>
		/// Every outside part is parented under the top mount. The Barrels array is sized from the
		/// design's legacy barrel list, one slot a barrel.
		/// </summary>
		public void ConstructWeapon(CompositeWeapon data)
		{
			TopElementsCollection.Scope = Instantiate(data.ScopeElement.Value.ElementPrefab,
			                                          TopPivotMountPoint.position,
			                                          TopPivotMountPoint.rotation,
			                                          TopPivotMountPoint.transform);

			TopElementsCollection.Pivot = Instantiate(data.PivotElement.Value.ElementPrefab,
			                                          TopPivotMountPoint.position,
			                                          TopPivotMountPoint.rotation,
			                                          TopPivotMountPoint.transform);

			// The cast to WeaponFeederBase throws InvalidCastException if the feeder value is of
			// any other type.
			TopElementsCollection.Feeder = Instantiate(((WeaponFeederBase)data.FeederElement.Value).ElementPrefab,
			                                           TopPivotMountPoint.position,
			                                           TopPivotMountPoint.rotation,
			                                           TopPivotMountPoint.transform);

			TopElementsCollection.Casing = Instantiate(data.CasingElement.Value.ElementPrefab,
			                                           TopPivotMountPoint.position,
			                                           TopPivotMountPoint.rotation,
			                                           TopPivotMountPoint.transform);

			InstantiatePivot(data);
			InstantiateInsideComponents(data);
			// InstantiatePivot has just set this flag from the bottom mount's children; this
			// assignment replaces it with the design's flag, so the data wins.
			IsDoublePivotWeapon = data.IsDoublePivotWeapon;

			InitAdditionalTags(data);

			// The view list is rebuilt on each construction and starts with this module's own
			// PhotonView when there is one.
			extraPhotonViews = new List<PhotonView>();
			if (photonView != null)
				extraPhotonViews.Add(photonView);

			// An empty legacy list gives an empty array, and no barrels are built.
			TopElementsCollection.Barrels = new WeaponBarrelBase[data.BarrelElements.LegacyElementReferences.Count];
			for (int i = 0; i < TopElementsCollection.Barrels.Length; i++)
			{
				WeaponBarrelPresentation presentation =
					data.BarrelElements.LegacyElementReferences[i].Value;

				TopElementsCollection.Barrels[i] = Instantiate(presentation.ElementPrefab,
				                                               TopPivotMountPoint.position,
				                                               TopPivotMountPoint.rotation,
				                                               TopPivotMountPoint.transform);
			}
		}

		/// <summary>
		/// GetComponentInParent searches this object and then its parents. If no TagComponent is
		/// found, reading Tags throws NullReferenceException.
		/// </summary>
		public void InitAdditionalTags(CompositeWeapon data)
		{
			GetComponentInParent<TagComponent>().Tags.AddTags(data.AdditionalTags);
		}

		/// <summary>
		/// This is a lower bound only: 0 becomes 0.001, while 500 stays 500.
		/// </summary>
		public float ClampMinFireRate(float newValue) => Mathf.Clamp(newValue, MINIMUM_FIRE_RATE, Mathf.Infinity);

		public float ClampMinRange(float newValue) => Mathf.Clamp(newValue, MINIMUM_RANGE, Mathf.Infinity);
		
		public void InstantiatePivot(CompositeWeapon data, bool isTop = true)
		{
			// FireRate's StatTypeId serves as the check for all six stats, so registration runs
			// once even when InstantiatePivot runs again on a rebuild.
			if (FireRate.StatTypeId < 0)
			{
				Stats.RegisterStat(StatType.ProjectileSpeed, ref ProjectileSpeed);
				Stats.RegisterStat(StatType.Accuracy, ref Accuracy);
				Stats.RegisterStat(StatType.Damage, ref Damage);
				Stats.RegisterStat(StatType.FireRate, ref FireRate);
				Stats.RegisterStat(StatType.Range, ref Range);
				Stats.RegisterStat(StatType.RotationSpeed, ref RotationSpeed);
			}

			// One stat can take several sources. Projectile speed gets pivot and projectile stats;
			// accuracy gets scope and pivot stats; rotation speed gets pivot stats; damage gets
			// projectile stats; fire rate gets the feeder stats.
			StatCollection.AddOrModifyStat(ProjectileSpeed, data.PivotStats, GetPivotStats,
			                               new StatCollectionScope(StatScope.Self));

			StatCollection.AddOrModifyStat(ProjectileSpeed, data.ProjectileStats, GetProjectileStats,
			                               new StatCollectionScope(StatScope.Self));

			StatCollection.AddOrModifyStat(Accuracy, data.ScopeStats, GetScopeStats,
			                               new StatCollectionScope(StatScope.Self));

			StatCollection.AddOrModifyStat(Accuracy, data.PivotStats, GetPivotStats,
			                               new StatCollectionScope(StatScope.Self));

			StatCollection.AddOrModifyStat(RotationSpeed, data.PivotStats, GetPivotStats,
			                               new StatCollectionScope(StatScope.Self));


			StatCollection.AddOrModifyStat(Damage, data.ProjectileStats, GetProjectileStats,
			                               new StatCollectionScope(StatScope.Self));

			StatCollection.AddOrModifyStat(FireRate, data.FeederStats, GetPivotStats,
			                               new StatCollectionScope(StatScope.Self));

			// The feeder's fire rate is also added as a percentage modifier. The final clamp is
			// registered last so that it bounds the combined value.
			float weaponRateOfFire =
				GetWeaponRateOfFire(RetrieveCopyOfMainStat<ModifiableFloat>(GetPivotStats(data.FeederStats), StatType.FireRate));
			
			StatCollection.AddOrModifyStat(FireRate, weaponRateOfFire, StatModType.Percentage, this,
			                               new StatCollectionScope(StatScope.Self));

			StatCollection.AddOrModifyStat(FireRate, ClampMinFireRate, StatModType.FinalClamp, this,
			                               new StatCollectionScope(StatScope.Self));


			// Base values are clamped here as well, so a base Range of 0 becomes 0.001.
			Range.SetBaseValue(ClampMinRange(Range.BaseValue));
			FireRate.SetBaseValue(ClampMinFireRate(FireRate.BaseValue));
			
			
			// Any child under the bottom mount marks a double pivot. ConstructWeapon overrides
			// this afterwards from the design.
			switch (BottomPivotMountPoint.childCount)
			{
				case > 0:
					IsDoublePivotWeapon = true;
					break;
				default:
					IsDoublePivotWeapon = false;
					break;
			}
		}

		[PunRPC]
		public void NotifyActiveTargetsChanged(int[] targetsPhotonViewIds)
		{
			// The master client sends this RPC to the others and has already set its own targets,
			// so it ignores the call.
			if (PhotonNetwork.IsMasterClient)
				return;

			// Only the first id is read, and an empty array throws IndexOutOfRangeException. An id
			// with no view, or a view with no ITargetable, keeps the current targets.
			var activeTarget = PhotonView.Find(targetsPhotonViewIds[0])?.GetComponent<ITargetable>();

			if (activeTarget is not null)
				ActiveTargets = new List<WeaponTarget>() { new WeaponTarget((activeTarget as Component)?.transform) };
		}

		public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			// Without a data reference nothing is written or read. The stream is read in order, so
			// both ends must skip together.
			if (CompositeDataRef == null)
				return;

			if (stream.IsWriting)
			{
				stream.SendNext(IsTopActive);
			}
			else if (stream.IsReading)
			{
				// Applying the value through SetIsTopPivotActive means part enables and events run
				// only when the received side differs from the current one.
				bool isTopActive = (bool)stream.ReceiveNext();
				SetIsTopPivotActive(isTopActive);
			}
		}

		#region Takeover Logic

		public void PlayerTakeoverLocal()
		{
			IsLocalControlled = true;
			OnTakeoverLocal?.Invoke();
		}

		public void PlayerFreeLocal()
		{
			IsLocalControlled = false;
		}

		public void PlayerTakeoverGlobal()
		{
			IsLocalOwned = true;
			OnTakeoverGlobal?.Invoke();
		}

		public void PlayerFreeGlobal()
		{
			IsLocalOwned = false;
		}

		#region Input activation setter

		public void UpdateButtonStates(byte buttons)
		{
			buttonStates = buttons;

			secondaryActionActive = ActionButtonTwoState();
			primaryActionActive = ActionButtonOneState();
			tetriaryActionActive = ActionButtonThreeState();
		}

		/// <summary>
		/// Input from a locally controlled module goes out through PlayerInputReciever. The input
		/// is also passed to the chair whenever one is set, whether or not the module is controlled
		/// locally.
		/// </summary>
		public void SendInput(WeaponActionType inputType, object data)
		{
			if (IsLocalControlled)
				PlayerInputReciever.SendWeaponAction(inputType, data);
			Chair?.SendInput(inputType, data);
		}


		public void TogglePivot()
		{
			SetIsTopPivotActive(!IsTopActive);
		}

		/// <summary>
		/// Passing force re-applies the enables and events even when the side is unchanged. True
		/// enables the top parts and disables the bottom ones; false does the reverse.
		/// OnExternalPowerUp gets true here, while the power-up methods send false.
		/// </summary>
		public void SetIsTopPivotActive(bool active, bool force = false)
		{
			if (!force)
			{
				if (IsTopActive == active)
					return;
			}

			IsTopActive = active;


			foreach (var element in _activeTopWeaponElements)
				element.EnableElement(active);

			foreach (var element in _activeBottomWeaponElements)
				element.EnableElement(!active);

			OnExternalPowerUp?.Invoke(true);

			OnTopActiveChanged?.Invoke();
		}

		#endregion Input activation setter 

		public void OnOwnerChange(Player newOwner, Player previousOwner)
		{
			OnOwnerChanged(newOwner);
		}

		public override void OnEnable()
		{
			base.OnEnable();
			// Pairs with the removal in OnDisable, so the module is a Photon callback target only
			// while it is enabled.
			PhotonNetwork.AddCallbackTarget(this);
		}

		public override void OnDisable()
		{
			base.OnDisable();
			PhotonNetwork.RemoveCallbackTarget(this);
		}

		#endregion Takeover Logic

		public bool PrebuiltWeaponTargetableOverride() => true;
		
		public void PrebuildWeapon()
		{
			// The fresh collections and lists drop all references to the old parts before those
			// parts are destroyed below.
			TopElementsCollection = new();
			BottomElementsCollection = new();
			InsideElementsCollection = new();

			_activeTopWeaponElements = new();
			_activeBottomWeaponElements = new();

			IsTopActive = true;

			// Destroy takes effect at the end of the frame. Old children therefore still count in
			// BottomPivotMountPoint.childCount when LoadData runs below.
			if (TopPivotMountPoint != null)
				foreach (Transform child in TopPivotMountPoint)
					Destroy(child.gameObject);

			if (BottomPivotMountPoint != null)
				foreach (Transform child in BottomPivotMountPoint)
					Destroy(child.gameObject);

			if (MagazineMountPoint != null)
				foreach (Transform child in MagazineMountPoint)
					Destroy(child.gameObject);

			if (ModRackMountPoint != null)
				foreach (Transform child in ModRackMountPoint)
					Destroy(child.gameObject);

			// Rebuilds the parts and stats from the data asset, then calls StatsUpdated once the
			// new stats are in place.
			LoadData();
			StatsUpdated();
		}

		public void LoadData()
		{
			// The resolved value is used without a null check. Start calls this only after
			// OnResolve; any other caller needs the reference resolved first.
			var data = CompositeDataRef.TryResolveValue<CompositeWeaponData>();
			ConstructWeapon(data.Data);
			// The order matters here: ApplyModifiers reads TopElementsCollection.Pivot, which
			// ConstructWeapon has just created.
			ApplyModifiers(data.Data);
			InitComponent();
		}

		public void ApplyModifiers(CompositeWeapon data)
		{
			// The Double group is added to the pivot, not assigned, so calling this twice on the
			// same pivot adds it twice.
			TopElementsCollection.Pivot.DoublePivotAddition +=
				StatCollection.RetrieveGroup(StatScope.Self | StatScope.Tag, StatType.Double, this);
		}

		public void ApplyElementModCollection(StatCollection target, IModifierSource source, List<StatMod> mods)
		{
			// Inside parts always receive the mods; outside parts receive them only for the active
			// side.
			foreach (var insideElement in InsideElementsCollection.AsList())
				target.AddRangeStat(mods, insideElement, source, new StatCollectionScope(StatScope.Self));

			foreach (var outsideElement in ActiveOutsideElementCollection.AsList())
				target.AddRangeStat(mods, outsideElement, source, new StatCollectionScope(StatScope.Self));
		}

		public void SetSingleActiveTarget(WeaponTarget target)
		{
			ActiveTargets = new List<WeaponTarget>() { target };

			// Only the master broadcasts the change. Other clients set their targets locally and
			// then receive the master's choice through NotifyActiveTargetsChanged.
			if (PhotonNetwork.IsMasterClient)
			{
				photonView.RPC("NotifyActiveTargetsChanged", RpcTarget.Others, GetActiveTargetsViewsIDs());
			}
		}

		public int[] GetActiveTargetsViewsIDs()
		{
			return ActiveTargets.Select(x => x.PhotonViewID).ToArray();
		}

		public void ApplyExternalPowerUp(DamageType modifiedDamageType)
		{
			OnExternalPowerUp?.Invoke(false);

			// Adds the boost index by index, with no cap, and keeps it so that unapplying takes it
			// off again.
			appliedPowerUps.Add(modifiedDamageType);
			// Suppose GetDamageMultiplier returns the stored value and a defense type's multiplier
			// is 1. Two power-ups of 0.5 each raise it to 1.5 and then 2, and
			// UnapplyExternalPowerUp subtracts both, bringing it back to 1.
			foreach (var pair in modifiedDamageType.DamageMultipliers)
			{
				instantiatedDamageType._damageMultiplier[pair.Key] = instantiatedDamageType.GetDamageMultiplier(pair.Key) + pair.Value;
			}
		}

		public void UnapplyExternalPowerUp()
		{
			OnExternalPowerUp?.Invoke(false);

			// Removes every recorded power-up in one pass, then forgets them all.
			foreach (var powerUp in appliedPowerUps)
				foreach (var pair in powerUp.DamageMultipliers)
					instantiatedDamageType._damageMultiplier[pair.Key] = instantiatedDamageType.GetDamageMultiplier(pair.Key) - pair.Value;
			appliedPowerUps.Clear();
		}

		/// <summary>
		/// The outside power-ups applied since the last unapply.
		/// </summary>
		[NonSerialized]
		public List<DamageType> appliedPowerUps = new();

		public void OnPlayerEnteredRoom(Player newPlayer)
		{
		}

		public void OnPlayerLeftRoom(Player otherPlayer)
		{
		}

		public void OnRoomPropertiesUpdate(ExitGames.Client.Photon.Hashtable propertiesThatChanged)
		{
			// The module leaves Photon callbacks on the first room property change and rejoins
			// only through OnEnable.
			PhotonNetwork.RemoveCallbackTarget(this);
		}

		public void OnPlayerPropertiesUpdate(Player targetPlayer, ExitGames.Client.Photon.Hashtable changedProps)
		{
		}

		public void OnMasterClientSwitched(Player newMasterClient)
		{
		}
	}
}
