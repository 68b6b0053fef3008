using System;
using System.Collections.Generic;
using BufferedEvents.Impacts;
using SYSALIN.Client.Combat;
using SYSALIN.Game;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Scanning;
using SYSALIN.Utils;
using Client.Galaxy.Interactions;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Networking.Game;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using VFX.Stealth;
using Random = UnityEngine.Random;

namespace SYSALIN.Space
{
    public partial class OrbitObject : AbstractCloneStarObject, IOrbitObject, IPunInstantiateMagicCallback, IDamageable, IDamageReceiver, IHitReceiver, IStatCollectionHolder, ITaggable, SYSALIN.Client.IEffectUpdate
    {
	    //=========== Events ===========
	    //Called by data during OnPhotonInstantiate, iff the data is instantiating over the network.
	    public Action<PhotonMessageInfo> OnPhotonInstantiated;
	    public Action OnStatsLoaded;

	    private Action<float, Vector3, OrbitObject, DamageType> damageReceived;
	    private Action<float, OrbitObject> rawDamageReceived;
	    private Action<float, OrbitObject> onSubcomponentDamageReceived;
	    private Action<float, float> onHitPointsChanged;
	    private Action onHitReceived;
	    private Action<float> onHealed;

	    public Action<OrbitObject> OnDestroyed;

	    //============ Public Fields ============

	    public int faction;
	    [SerializeField] public float signatureRadius;
	    [SerializeField] public float mass;
	    [SerializeField] public bool triggerProximityWarning;
	    [SerializeField] public float triggerProximityWarningMaxDistanceOverride;

        [Obsolete("Use MaxHitPoints instead")]
        [SerializeField] public  float startingHitPoints;

        [SerializeField] public DefenseType _defenseType = DefenseType.Shield;
        [SerializeField, FormerlySerializedAs("showOnRadar")] public bool canBeScanned = true;
	    [SerializeField] public bool showMarker = true;
	    [SerializeField] public bool hideMarkerShape = false;
	    [SerializeField] public bool hideMarkerLabel = false;

        [SerializeField] [FormerlySerializedAs("HideHealthBar")] public bool hideHealthBar;

	    [SerializeField] [FormerlySerializedAs("IsTargetable")] public bool isTargetable;
	    public Func<bool> isTargetableOverride;

	    public ImpactSize impactSize = ImpactSize.Large;

        public float Radius;

        public ModifiableInt Invulnerability = new ModifiableInt(0);

		public float hitPoints;
		public int Faction
		{
			get => faction;
			set
			{
				faction = value;
			}
		}
		public float Mass
		{
			get => mass;
			set => mass = value;
		}
		public bool CanBeScanned => canBeScanned;
		public bool ShowMarker => showMarker;
		public bool HideMarkerShape => hideMarkerShape;
		public bool HideMarkerLabel => hideMarkerLabel;
		public bool HideHealthBar => hideHealthBar;
		public bool TriggerProximityWarning => triggerProximityWarning;
		public float TriggerProximityWarningMaxDistanceOverride => triggerProximityWarningMaxDistanceOverride;
		public float SignatureRadius
		{
			get => signatureRadius;
			set => signatureRadius = value;
		}

		public virtual float HitPoints
		{
			get => hitPoints;
			set => hitPoints = value;
		}

		public float EstimatedHitPoints
		{
			get => estimatedHitpoints;
			set => estimatedHitpoints = value;
		}

		public CollisionComponent _collisionComponent;
		public Collider[] _myColliders;

		public OrbitObject spatialParent;
		[FormerlySerializedAs("EnemyShield")] public Shield Shield;

		[NonSerialized] public MeshRenderer VfxMeshRenderer;
		[NonSerialized] public Mesh         VfxMesh;


		[FormerlySerializedAs("overridenAITargetingPosition")]
		[FormerlySerializedAs("pivotCentralPosition")]
		[SerializeField] public Transform centralPosition = null;
		public readonly List<IDamageReceiver> targetableParts = new List<IDamageReceiver>();

		public List<MonoBehaviour> TargetablePartsCache;

		public float AggroMultiplier;
		[NonSerialized] public bool EstimatedDeath;
		[Range(0f, 1f)] public float AggroTargetChangeThresholdPercent = 0.3f;

		public event Action<float, Vector3, OrbitObject, DamageType> DamageReceived
		{
			add
			{
				damageReceived -= value;
				damageReceived += value;
			}
			remove => damageReceived -= value;
		}

		public event Action<float, OrbitObject> RawDamageReceived
		{
			add
			{
				rawDamageReceived -= value;
				rawDamageReceived += value;
			}
			remove => rawDamageReceived -= value;
		}

		public event Action<float, OrbitObject> SubcomponentDamageReceived
		{
			add
			{
				onSubcomponentDamageReceived -= value;
				onSubcomponentDamageReceived += value;
			}
			remove => onSubcomponentDamageReceived -= value;
		}

		public event Action<float, float> HitPointsChanged
		{
			add
			{
				onHitPointsChanged -= value;
				onHitPointsChanged += value;
			}
			remove => onHitPointsChanged -= value;
		}
		public event Action OnHitReceived
		{
			add
			{
				onHitReceived -= value;
				onHitReceived += value;
			}
			remove => onHitReceived -= value;
		}
		public event Action<float> OnHealed
		{
			add
			{
				onHealed -= value;
				onHealed += value;
			}
			remove => onHealed -= value;
		}

		public StatTagCollection statCollection = new StatTagCollection();

		public float MaxHitPointsValue => MaxHitPoints.CurrentValue;
		/// <summary>
		/// A non-null override replaces the serialized flag entirely.
		/// </summary>
		public bool IsTargetable => isTargetableOverride?.Invoke() ?? isTargetable;

		public void SetIsTargetableOverride(Func<bool> overrideFunc)
		{
			isTargetableOverride = overrideFunc;
		}

		public ModifiableFloat MaxHitPoints = new ModifiableFloat(0);

		public Transform HolderTransform => transform;

		public DefenseType DefenseType => _defenseType;

        /// <summary>
        /// Any active modifier on Invulnerability makes the object invulnerable, whatever its
        /// value.
        /// </summary>
        public bool IsInvulnerable => Invulnerability.HasModifiedValue;
		public Vector3 CentralPosition => centralPosition == null ? transform.position : centralPosition.position;
		public System.Collections.Generic.List<IDamageReceiver> TargetableParts => targetableParts;

		public Vector3 Position => transform.position;

		private NetworkObject _obj;
		public NetworkObject obj => photonView == null ? null : (_obj != null && _obj.View == photonView ? _obj : (_obj = new NetworkObject(photonView)));
		// The network side, or null for an object without a PhotonView.
		public NetworkObject iNet => obj;

		public bool AmOwner
		{
			get { return obj.HasControl; }
		}

		public Gameplay.Utilities.StatTagCollection Stats => statCollection;

		[NonSerialized] public float estimatedHitpoints;
		[NonSerialized] public GameSessionSector sector;
		public virtual GameSessionSector Sector
		{
			get => sector;
			set => sector = value;
		}

		[FormerlySerializedAs("tags")]
		[FormerlySerializedAs("Tags")]
		[SerializeField] public CsTag[] csTags;
		public CsTag[] CsTags { get => csTags; set => csTags = value; }
		[NonSerialized] public SYSALIN.Game.Scenarios.WaveInfo waveInfo;

		public IEnumerable<Collider> Colliders
		{
			get { return CollidersArray; }
		}

		public Collider[] CollidersArray
		{
			get { return _myColliders; }
		}

		public SYSALIN.Object.ICollisionComponent CollisionComponent
		{
			get { return _collisionComponent; }
		}

		public bool ActivateCollisions
		{
			// Enemies keep collisions active even when disabled or inactive, because ForceVisible
			// returns isEnemy.
			get { return IsVisible || ForceVisible; }
		}

		[SerializeField] public bool isEnemy;
		[NonSerialized] public bool isPrefab;
		[SerializeField] public bool deactivateUnlessLocal;
		[NonSerialized] public bool isInitialized;
		public string Name
		{
			get => DisplayName;
			set => gameObject.name = value;
		}

		public virtual bool ForceVisible {
			get { return isEnemy; }
		}

		public bool IsVisible
		{
			get { return gameObject.activeSelf && this.enabled;}
		}

		public OrbitObjectStealthEffect stealthEffect;
		public EventVariable<bool> IsInStealth = new EventVariable<bool>();

		public Color32 GizmoColor = new Color32(255, 50, 50, 40);

		public void SetSectorLocal(GameSessionSector sec)
		{
			// Only the master client assigns sectors. On other clients this call is ignored, and
			// they receive the sector through UpdateRemoteSector or OnPhotonSerializeView instead.
			if (!PhotonNetwork.IsMasterClient)
			{
				return;
			}

			// set it on the remote (just in case it's full of AI controlled people)
			var index = GameModeController.Instance != null ? GameModeController.Instance.GetSectorIndex(sec) : 0;
			// Sectors travel as an index into GameModeController's sector list. The master sends
			// the index and sets its own sector locally.
			photonView.RPC(nameof(UpdateRemoteSector), RpcTarget.Others, index);

			Sector = sec;
		}

		[PunRPC]
		public void UpdateRemoteSector(int index)
		{
			// safe guard against situations where playing changes in real time (may not be happening anymore)
			if (index < GameModeController.Instance.sectors.Length)
			{
				Sector = GameModeController.Instance.GetSectorByIndex(index);
			}
		}

		public ScanFlags ScanFlags => isEnemy ? ScanFlags.Enemy : ScanFlags.Ally;

		public override void Awake() {
			base.Awake();
			// Remote copies, and objects with no network interface, work out their sector from
			// position, because SetSectorLocal only acts on the master.
			if (!isPrefab && (iNet == null || iNet.IsRemoteInstance))
			{
				var position = transform.position;
				sector = GameModeController.Instance?.GetSectorFromPosition(position, true);
			}
		}

		public override void Start()
		{
			base.Start();
			CreateCollisionComponent();

			RegisterStats();

			if(hideHealthBar == false)
			{
				// This can only turn the health bar off. Factions whose attack state is
				// non_attackable or both always hide it, whatever the serialized value.
				Faction my_Faction = FactionData.s_Instance.FactionysLUTintoMbType[faction];
				if (my_Faction.attackState == FactionData.AttackState.non_attackable || my_Faction.attackState == FactionData.AttackState.both)
				{
					hideHealthBar = true;
				}
			}
			isInitialized = true;
		}

		public virtual void RegisterStats()
		{
			statCollection.RegisterStat(Gameplay.StatType.HullPoints, ref MaxHitPoints);
			// Hit points start full once the max stat is registered. OnStatsLoaded fires after
			// that, so listeners see the initial value.
			hitPoints = MaxHitPoints.CurrentValue;

			OnStatsLoaded?.Invoke();
		}

		public void CreateCollisionComponent()
		{
            //Should of just included collider types but hey its too late now.
            ColliderTagUtils.AddMissingTypeTags(transform);

			_collisionComponent = GetComponent<CollisionComponent>();
			// An existing CollisionComponent is reused as is. Its owner is set only on one added
			// here.
			if (_collisionComponent != null) return;

			_collisionComponent = gameObject.AddComponent<CollisionComponent>();
			_collisionComponent.MyObject = this;
		}

		public virtual void OnPhotonInstantiate(PhotonMessageInfo info)
		{
			DebugLogger.Log(DebugLogger.FeatureFlag.BasicInfo, $"OnPhotonInstantiate for {gameObject}");

			if (deactivateUnlessLocal)
			{
				// With deactivateUnlessLocal set, the object stays active only on the client whose
				// photonView is mine.
				gameObject.SetActive(photonView.IsMine);
			}

			OnPhotonInstantiated?.Invoke(info);
			DebugLogger.Log(DebugLogger.FeatureFlag.BasicInfo, "OnPhotonInstantiated - exit");
		}

		/// <summary>
		/// The object's death: its listeners hear it, and an enemy of the crew's ship counts as
		/// killed in the session's statistics.
		/// </summary>
		public override void TriggerDestroyEffects()
		{
			OnDestroyed?.Invoke(this);
			if (GameSessionTracker.Instance != null && PlayerControlledShip.Instance is { } crewShip && crewShip.IsObjectFromEnemyFaction(this))
			{
				GameSessionTracker.OnEnemyKilled(1);
			}
			if (stealthEffect != null)
			{
				stealthEffect.TriggerEffects(false);
			}

			base.TriggerDestroyEffects();
		}

		/// <summary>
		/// Damage to the crew's ship counts as taken, and damage to its enemies as inflicted, in the
		/// session's statistics.
		/// </summary>
		public void CountSessionDamage(float damage)
		{
			if (GameSessionTracker.Instance == null || !(PlayerControlledShip.Instance is { } crewShip))
				return;
			if (crewShip == this)
				GameSessionTracker.OnShipDamageTaken(damage);
			else if (crewShip.IsObjectFromEnemyFaction(this))
				GameSessionTracker.OnDamageInflicted(damage);
		}

		public bool IsObjectFromEnemyFaction(IOrbitObject other)
		{
			return IsObjectFromEnemyFaction(other.Faction);
		}

		public bool IsObjectFromEnemyFaction(int otherFaction)
		{
			var myFaction = faction;
			// Faction 0 on either side is never an enemy, and faction 1 is never an enemy target.
			// Faction 8 vs 9 gives true, 8 vs 1 gives false, and 1 vs 8 gives true.
			if (otherFaction == 0 || myFaction == 0)
			{
				return false;
			}

			//Faction 8 and 9 can attack each other and can also attack neutral faction 0
			//Faction 1 cannot attack any other faction
			return myFaction != otherFaction && myFaction != 0 && otherFaction != 1;
		}

		public bool IsObjectFromDifferentFaction(IOrbitObject other)
		{
			return IsObjectFromDifferentFaction(other.Faction);
		}

		public bool IsObjectFromDifferentFaction(int otherFaction)
		{
			var myFaction = faction;

			//Faction is 0 is neutral, everything is enemy of it and and others are enemy of it.
			if (otherFaction == 0 || myFaction == 0)
			{
				return true;
			}

			//Faction 8 and 9 can attack each other and can also attack neutral faction 0
			//Faction 1 cannot attack any other faction

			//Any faction w/ the same index of 8 or 9 can attack each other
			if (myFaction == 8)
			{
				if (otherFaction == 9)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (myFaction == 9)
			{
				if (otherFaction == 8 || otherFaction == 6)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return myFaction != otherFaction;
		}

		[Obsolete("User CanTarget instead")]
		public bool IsNpcTargetable(IOrbitObject npcAttacker)
		{
			return CanTarget(npcAttacker as OrbitObject);
		}

		public bool CanTarget(OrbitObject target)
		{
			if(target == null)
			{
				return false;
			}

			int otherFaction = target.Faction;
			int myFaction = Faction;

			// In aggressive mode a faction-0 attacker may target any positive faction. In the
			// other mode it targets nothing. In both modes an attacker of faction 1, or a target
			// of faction 0, is never allowed.
			if (ObjectRegistry.DEFAULT_OFFENSE_BEHAVIOR == ObjectRegistry.OFFENSE_BEHAVIOR.AGGRESSIVE)
            {
                if (myFaction == 1 || otherFaction == 0)
                { //NPC with faction 1 shouldnt attack anyone.
                    return false;
                }

                if (myFaction == 0 && otherFaction > 0)
                {
                    //NPC with neutral faction should attack any PC/NPC with faction higher than 0.
					//Other NPCs with faction higher than 0 are also considerd enemies
					//But the factions are fixed: (Enemy NPCs to Neutral NPCs) and NOT (Enemy NPCs to Ally NPCs)
					return true;
                }


                if (myFaction != otherFaction)
                {
                    return true;
                }
				else
				{
					return false;
				}
            }
            else
            {
		        if (myFaction == 0 || myFaction == 1 || otherFaction == 0)
		        {
			        return false;
		        }

		        if (myFaction != otherFaction)
		        {
			        return true;
		        }

		        return false;

            }
		}

		public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			DebugLogger.Log(DebugLogger.FeatureFlag.PhotonDataSync, $"{GetType().Name}.OnPhotonSerializeView");;
			if (stream.IsWriting)
			{
				if (Sector == null)
				{
					// -1 marks "no sector" on the stream.
					stream.SendNext(-1);
				}
				else
				{
					// send the sector (because the master client net tick group is very sensitive and full of race conditions with timing
					stream.SendNext(GameModeController.Instance.GetSectorIndex(Sector));
				}
			}
			else
			{
				int index = (int)stream.ReceiveNext();
				if (index < 0)
				{
					Sector = null;
				}
				else if (index < GameModeController.Instance.sectors.Length)
				{
					Sector = GameModeController.Instance.GetSectorByIndex(index);
				}
			}

		}

		public int GetViewID()
		{
			return photonView.ViewID;
		}

		public virtual void InformOfHit(IDamageReceiver target, float damage, OrbitObject source, BufferedEvents.Impacts.ImpactSize impactSize, DamageType damageType, Vector3 point, Quaternion rotation, bool isMine=false)
		{
			// The hit is applied on every client that receives it. Damage numbers are added only
			// on the client that owns the source.
			onHitReceived?.Invoke();
			// always send the hit to the local object
			SYSALIN.Client.Combat.DiveHitManager.Singleton.AddNewDiveHitEvent(source, damage);
			ApplyHitDamage(damage, source, damageType, point, rotation);
			DebugLogger.Log(DebugLogger.FeatureFlag.DamageCalculation, $"{source.ToString()} dealt {damage} to {ToString()} from {damageType}");

			if (source.AmOwner)
			{
				OnHitBroadcast(this);
				SYSALIN.Client.Combat.DamageNumbersManager.Singleton.AddNewDamageEvent(target, damage);
			}
		}

		public virtual float CalculateRawDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
		{
			return damage;
		}

		public virtual void Heal(float healAmount, OrbitObject source = null)
		{
			if (healAmount == 0)
			{
				return;
			}
			DebugLogger.Log(DebugLogger.FeatureFlag.Damage, $"Heal {healAmount} to {Name}");

			// A negative healAmount is passed as Antiheal. The result is negated below, so a
			// positive raw value lowers damage and a negative one deals it.
			var raw = CalculateRawDamage(healAmount, source, healAmount > 0 ? DamageType.Heal : DamageType.Antiheal, transform.position, Quaternion.identity);

			if (raw == 0)
			{
				return;
			}

			//Don't heal above max HP
			if (raw > 0 && hitPoints >= MaxHitPoints.CurrentValue)
			{
				return;
			}

			// Healing reuses the damage path with a negated amount, which gives it the same
			// clamping and HitPointsChanged event.
			ApplyRawDamage(-raw, source);
			DebugLogger.Log(DebugLogger.FeatureFlag.Damage, $"Heal {Name} {raw} raw");
			onHealed?.Invoke(raw);
		}

		public virtual void ApplyRawDamage(float damageGiven, OrbitObject attacker)
		{
			float oldHp = hitPoints;
			// RawDamageReceived fires only for positive amounts, so heals arrive here as negative
			// damage without raising it. HitPointsChanged always fires, even when the value did
			// not move.
			if(damageGiven > 0)
			{
				rawDamageReceived?.Invoke(damageGiven, attacker);
				CountSessionDamage(damageGiven);
			}
			// The result is clamped to [0, MaxHitPoints]. With hp 50 and max 100, damage 70 leaves
			// 0 and damage -80 leaves 100.
			var newHitPoints = hitPoints - damageGiven;
			if (newHitPoints < 0)
			{
				hitPoints = 0;
			}
			else if (newHitPoints > this.MaxHitPoints.CurrentValue)
			{
				hitPoints = this.MaxHitPoints.CurrentValue;
			}
			else
			{
				hitPoints = newHitPoints;
			}
			FireHpChangedEvent(oldHp, hitPoints);
		}

		/// <summary>
		/// API for applying a hit on the OrbitObject
		/// </summary>
		/// <param name="damage">The RAW amount of damage when attacked. This does not include damage modifiers.</param>
		/// <param name="source">The source of the action.</param>
		/// <param name="damageType">The type of damage type.</param>
		/// <param name="point">The point at where the attack targeted.</param>
		/// <param name="rotation">The angle fo which the attack was shot</param>
		public virtual void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
		{
			var damageGiven = CalculateRawDamage(damage, source, damageType, point, rotation, friendlyFire);
			DebugLogger.Log(DebugLogger.FeatureFlag.Damage, Name + " received Damage="+damage + "  " + damageType);

			// Kill runs only when the damage would take hit points strictly below zero. A hit that
			// lands exactly on 0 does not call Kill. Kill also runs before the damage events fire
			// and before hitPoints is updated.
			if (hitPoints - damageGiven < 0)
			{
				Kill();
			}

			if (damageGiven > 0)
			{
				damageReceived?.Invoke(damageGiven, point, source, damageType);
			}
			ApplyRawDamage(damageGiven, source);
		}
		public void OnHitBroadcast(IDamageable iDamageable)
		{
        }

		public virtual void Kill()
		{
            if (photonView == null)
			{
		        CGLogger.LogError($"{GetType().Name}.Kill() _viewID was NULL for: {gameObject}");
			}

			var ownerID = int.MinValue;
			var viewID = int.MinValue;

			// The ids start at int.MinValue so a failed lookup cannot match a real view id.
			PhotonUtilities.GetOwnerActorNumberAndViewID(photonView, out ownerID, out viewID);

            // Only the master client that also controls this object starts the death handshake. On
            // every other peer Kill does nothing beyond the lookup.
            if (PhotonNetwork.IsMasterClient && obj.HasControl)
			{
				obj.RPC(nameof(InquireAboutComponentAliveStatus), RpcTarget.All, viewID);
			}
		}

		[PunRPC]
		public void InquireAboutComponentAliveStatus(int viewID, PhotonMessageInfo info)
		{
			if (photonView == null)
			{
				Debug.LogError(GetType().Name + $"photonView is NULL for: {gameObject}");
			}

			int actorNumber = info.Sender.ActorNumber;
            var objViewId = obj.GetId();
            // Each peer acts only if the id matches its own object and the message really came
            // from the master client. NotifyComponentDead is then called locally with the same
            // info, so the sender checked there is still the master.
            if (objViewId == viewID && info.Sender.IsMasterClient)
            {
                NotifyComponentDead(objViewId, info);
            }
		}

		[PunRPC]
		public void NotifyComponentDead(int viewID, PhotonMessageInfo info)
		{
			int actorNumber = info.Sender.ActorNumber;
			int myViewID = -1;
			int myOwnerActorNumber = -1;

			if (photonView == null)
			{
				DebugLogger.Log(DebugLogger.FeatureFlag.BasicInfo, GetType().Name + $"::NotifyComponentDead() photonView is NULL for: {gameObject}");
				return;
			}
            myViewID =  photonView.ViewID;
            myOwnerActorNumber = obj.Owner.ActorNumber;
			if (myViewID != viewID)
			{
		        CGLogger.LogError(GetType().Name + $"::NotifyComponentDead() myViewID({myViewID}) != viewID ({viewID})");
				return;
			}

			//Only owner is allowed to take the master client's message
			if (myOwnerActorNumber != actorNumber )
			{
		        CGLogger.LogError(GetType().Name + $"::NotifyComponentDead() myOwnerActorNumber({myOwnerActorNumber}) != actorNumber ({actorNumber})");
				return;
			}


			DestroyObject();
		}

		public override string ToString()
		{
			return $"{gameObject.name}";
		}

		public void DisableCollisionWith(IOrbitObject other)
		{
			var otherColliders = other.Colliders;
			foreach (var myCollider in Colliders)
			{
				foreach (var otherCollider in otherColliders)
				{
					UnityEngine.Physics.IgnoreCollision(myCollider, otherCollider, true);
				}
			}
		}

		public void EnableCollisionWith(IOrbitObject other)
		{
			var otherColliders = other.Colliders;
			foreach (var myCollider in Colliders)
			{
				foreach (var otherCollider in otherColliders)
				{
					UnityEngine.Physics.IgnoreCollision(myCollider, otherCollider, false);
				}
			}
		}

		// Explicit, so subclasses keep the name Parent for their own holder (a module's cell).
		OrbitObject IOrbitObject.Parent => spatialParent;

		/// <summary>
		/// <see cref="SetSpatialParent"/> for any orbit object; null clears the parent.
		/// </summary>
		public void SetParent(IOrbitObject parent)
		{
			if (parent == null)
			{
				spatialParent = null;
				return;
			}
			SetSpatialParent((OrbitObject)parent);
		}

		public OrbitObject GetSpatialParent()
		{
			return spatialParent;
		}

		public OrbitObject GetRootSpatialParent()
		{
			// Returns null when there is no parent, not this object. Otherwise it walks to the
			// topmost ancestor.
			OrbitObject rootParent = spatialParent;
			while(rootParent != null)
			{
				if(rootParent.spatialParent != null)
				{
					rootParent = rootParent.spatialParent;
				}
				else
				{
					break;
				}
			}

			return rootParent;
		}

		public virtual void CollisionStartSpatialObject(IOrbitObject o, Collider collider)
		{
			if(o == null)
			{
				return;
			}

			// Collisions involving destroyed or uninitialized objects stop here, before any
			// subclass logic that calls base first.
			if(o.IsDestroyed || IsDestroyed)
			{
				return;
			}

			if(!isInitialized)
			{
				return;
			}
		}

		/// <summary>
		/// Alert the parent that it is attached to another object.
		/// </summary>
		public virtual void SetAsChild(IOrbitObject child)
		{

		}

		/// <summary>
		/// Update the system with a new parent orbit object, and notify that new parent that it
		/// has a child. Please use this instead of spatialParent = ..., since this handles setting
		/// the object's hierarchy correctly, and should cover manual variable updates if we change
		/// the system to use a getter/setter in the future.
		/// </summary>
		/// <param name="newParent"></param>
		public void SetSpatialParent(OrbitObject newParent)
		{
			// The parent field is set before the parent is notified, so SetAsChild already sees
			// the link.
			spatialParent = newParent;
			newParent.SetAsChild(this);
		}

		public void InformSubcomponentHit(float damageGiven, OrbitObject attacker)
		{
			//For Backwards compatibility purposes
			this.hitPoints -= damageGiven;

			onSubcomponentDamageReceived?.Invoke(damageGiven, attacker);
		}

		public int GetDamageableIndex(IDamageReceiver shootingElement)
		{
			return TargetableParts.FindIndex(t => t == shootingElement);
		}

		public IDamageReceiver GetDamageableByIndex(int targetIndex)
		{
			// An out-of-range index, including the -1 that GetDamageableIndex returns for an
			// unknown part, resolves to the whole object.
			if (targetIndex >= 0 && targetIndex < TargetableParts.Count)
				return TargetableParts[targetIndex];
			else
				return this;
		}

		// [ RepeatEventScheduler handler for: fixedDurationVelocity and fixedDurationClearHandle are dependent on this structure. ]
		public RepeatEventScheduler.RepeatEventHandle fixedDurationClearHandle;
		public Vector3 fixedDurationVelocity;

		public void SetFixedDurationVelocity(Vector3 velocity, float duration)
		{
			// [ ALTERING / RE-ARRANGING THIS FILE? ] ---------------------------------------------
			// [ RepeatEventScheduler handler for: fixedDurationVelocity and fixedDurationClearHandle are dependent on this structure. ]
			fixedDurationClearHandle.Stop();
			fixedDurationVelocity = velocity;
			// When the duration elapses the velocity resets to zero. The handle is kept so a later
			// call or UnsetFixedDurationVelocity can cancel it.
			fixedDurationClearHandle = RepeatEventScheduler.InvokeHandler(() => fixedDurationVelocity = Vector3.zero, duration, false);
		}
		public void UnsetFixedDurationVelocity()
		{
			fixedDurationClearHandle.Stop();
			fixedDurationVelocity = Vector3.zero;
		}


		public List<Effect> _effects = new List<Effect>();
		public List<GameObject> _debugGameObjectList = new List<GameObject>();

		public void AddVfxMesh()
		{
			foreach (var c in GetComponentsInChildren<Collider>())
			{
				if (c.gameObject.name.Contains("VFX_MESH"))
				{
					VfxMeshRenderer = c.gameObject.GetComponent<MeshRenderer>();
					VfxMesh = c.gameObject.GetComponent<MeshFilter>().mesh;
				}
			}
		}

		public void FireHpChangedEvent(float prev, float curr)
		{
			onHitPointsChanged?.Invoke(prev, curr);
			_onHitPointsChangedTo?.Invoke(this, curr);
		}

		public IDamageable DamageableElement => this;

		/// <summary>
		/// Apply an effect to the ship
		/// </summary>
		/// <param name="source">Who is the source of the effect</param>
		/// <param name="effect">The effect to apply</param>
		/// <param name="initTime">this should be time of when this effect is created on the sender's side</param>
		public void ApplyEffect(OrbitObject source, Effect effect, int initTime) {
			_effects.Add(effect);
		}

		/// <summary>
		/// Update all effect. This is done by both master and anyone observing this ship
		/// </summary>
		/// <param name="deltaTime"></param>
		public void UpdateEffect(float deltaTime) {
			if (GlobalToggles.ENABLE_EFFECT_DEBUG) {
				for (int i = 0; i < _effects.Count; i++) {
					// Debug spheres are matched to effects by index. This relies on one
					// MakeDebugSphere per ApplyEffect, in the same order.
					_debugGameObjectList[i].transform.position = transform.TransformPoint(_effects[i].CurrentOffset);
				}
			}
		}

		/// <summary>
		/// See if any effect has the type T
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public bool ContainsEffect<T>() where T : Effect {
			bool res = false;
			foreach (var effect in _effects) {
				// This is an exact type match, so subclasses of T are not counted.
				if (typeof(T) == effect.GetType())
					res = true;
			}

			return res;
		}

		/// <summary>
		/// How many effects are type T
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public int EffectCount<T>() where T : Effect {
			int count = 0;
			foreach (var effect in _effects) {
				if (typeof(T) == effect.GetType())
					count++;
			}

			return count;
		}

		public void MakeDebugSphere(Effect effect) {
			if (!GlobalToggles.ENABLE_EFFECT_DEBUG)
				return;
			GameObject sphere = new GameObject("Effect Debug Sphere");
			var mesh = sphere.AddComponent<MeshFilter>();
			var renderer = sphere.AddComponent<MeshRenderer>();
			renderer.material = new Material(Shader.Find("Standard"));
			mesh.mesh = PrimitiveHelper.GetPrimitiveMesh(PrimitiveType.Sphere);
			renderer.material.color = effect.Color;
			_debugGameObjectList.Add(sphere);
		}

		public void RemoveDebugSphere(int i) {
			if (!GlobalToggles.ENABLE_EFFECT_DEBUG)
				return;
			var sphere = _debugGameObjectList[i];
			Destroy(sphere);
			_debugGameObjectList.RemoveAt(i);
		}
    }
}
