using System;
using System.Collections.Generic;
using BufferedEvents.Impacts;
using SYSALIN.Space;
using SYSALIN.Utils;
using Gameplay.Damage;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.VFX;
using Debug = UnityEngine.Debug;

namespace SYSALIN.Space.Projectiles {
	/// <summary>
	/// Projectile component that deals damage, moves at Speed and expires after Lifetime; the
	/// Action fields are hooks raised for explosion, damaging hits and expiry.
	/// </summary>
	public partial class SyncedProjectile : MonoBehaviour, IDamageReceiver, IHitReceiver, ISelfReferencingResourceAsset, IStatCollectionHolder, ITaggable, IBaseObject {
		/// <summary>
		/// Bit mask of layers a projectile treats as targets; keep it in step with the project's
		/// layer setup when layers are renumbered.
		/// </summary>
		public const int TARGET_MASK = 13312;

		#region Data

		#region Public

		#region Projectile

		[SerializeField, Header("Projectile")] public ModifiableFloat Damage;

		[SerializeField] public ModifiableFloat Speed;
		[SerializeField] public ModifiableFloat Range;
		/// <summary>
		/// FormerlySerializedAs keeps values saved under the older field name; removing it drops
		/// tags already set on existing prefabs.
		/// </summary>
		[FormerlySerializedAs("tags"), SerializeField] public CsTag[] csTags;
		[SerializeField] public bool isInvulnerable;

		[SerializeField] public DamageType DamageType;

		[SerializeField] public Client.Combat.DefenseType defenseType;
		[SerializeField] public ImpactSize ImpactSize;

		public bool DestroysWhenShooterDestroyed;
		public bool HasDesignatedLifetime;
		public float DesignatedLifetime;

		public Action<Vector3, Quaternion> OnExplode;

		public Action<OrbitObject> OnDamagableHit;

		public Action<Vector3, Quaternion> OnExpired;

		public int ViableTargetCount;

		public RaycastHit[] ViableTargets;

		#endregion

		[NonSerialized] public int ProjectileId;
		[NonSerialized] public OrbitObject Source;
		[NonSerialized] public Vector3 Velocity;

		/// <summary>
		/// The speed the projectile is launched with, and its scale.
		/// </summary>
		[NonSerialized] public float InitialForce;
		[NonSerialized] public float Size = 1f;
		/// <summary>
		/// Defaults to the spawned-NPC faction, so a projectile whose Faction is never set counts
		/// as NPC fire in friendliness checks.
		/// </summary>
		[NonSerialized] public int Faction = Factions.SPAWN_NPC;
		public bool UseMultiCast;
		public GUIDUnion ead;


		#endregion

		#region Serialized

		#region Projectile

		/// <summary>
		/// Both FormerlySerializedAs entries keep references saved under earlier names; removing
		/// either loses the assigned transform on older assets.
		/// </summary>
		[FormerlySerializedAs("pivotCentralPosition"), FormerlySerializedAs("overridenAITargetingPosition"), SerializeField] public Transform centralPosition;
		[SerializeField] public float lifetimeAugment;

		#endregion

		#region Spawning Projectiles

		[SerializeField] public bool IsDestroyedOnImpact;
		[SerializeField] public bool spawnProjectilesOnDeath;
		public List<int> ProjectilesToSpawnIndices;
		public int SpawnTime;

		#endregion

		public int localDestructionTimeStamp;
		public int localDestructionTimeStampSetTime;

		#endregion

		#endregion

		#region Public - Props

		public Transform HolderTransform => null;

		public CsTag[] CsTags => csTags;

		public GUIDUnion ContainerGuid {
			get => ead;
			set => ead = value;
		}

		public IDamageable DamageableElement => null;

		public Transform Transform => transform;

		/// <summary>
		/// Falls back to the root transform when no central point is assigned.
		/// </summary>
		public Vector3 CentralPosition => centralPosition ? centralPosition.position : transform.position;

		/// <summary>
		/// Unity's overloaded == reports a destroyed component as null, so this turns true once the
		/// object is destroyed, not only for a true null reference.
		/// </summary>
		public bool IsDestroyed => this == null || gameObject == null;

		public Vector3 WorldPosition {
			get => transform.position;
			set => transform.position = value;
		}

		public Quaternion WorldRotation {
			get => transform.rotation;
			set => transform.rotation = value;
		}

		public GameObject GameObject => gameObject;

		public Client.Combat.DefenseType DefenseType => defenseType;

		public bool IsInvulnerable => isInvulnerable;

		/// <summary>
		/// Throws if Initialize has not set Shooter yet.
		/// </summary>
		public bool AmOwner => Shooter.amOwner;
		[NonSerialized] public SYSALIN.Game.SpaceObjects.Controllers.NpcShooter Shooter;

		/// <summary>
		/// Without a designated lifetime, lifetime is distance over speed plus the augment: Range
		/// 600, Speed 200 and augment 0.5 give 3.5 seconds. A Speed of zero yields infinity.
		/// </summary>
		public virtual float Lifetime => (HasDesignatedLifetime ? DesignatedLifetime : Range.Value / Speed.Value) + lifetimeAugment;
		/// <summary>
		/// Truncates toward zero, so a lifetime shorter than one tick gives 0 ticks.
		/// </summary>
		public int LifetimeTicks => (int) (Lifetime / World.TICK_RATE);

		public StatTagCollection Stats => stats;

		#endregion

		#region Private

		public int viableTargetCount;
		public RaycastHit[] viableTargets;

		#endregion

		#region Protected

		public readonly StatTagCollection stats = new StatTagCollection();

		#endregion

		#region Methods

		#region Public

		/// <summary>
		/// Readies the projectile as fired by <paramref name="source"/>, which it takes its
		/// faction from, under <paramref name="projectileId"/>; it hears of the shooter's death.
		/// </summary>
		public void Init(OrbitObject source, int projectileId) {
			Source = source;
			ProjectileId = projectileId;
			if (source != null) {
				Faction = source.Faction;
				source.OnDestroyed -= OnShooterDestroyed;
				source.OnDestroyed += OnShooterDestroyed;
			}
		}

		/// <summary>
		/// The motion the projectile set out with, and what it was fired at (null for a free shot).
		/// </summary>
		[NonSerialized] public OrbitLogic Orbit;
		[NonSerialized] public OrbitObject AimedTarget;

		/// <summary>
		/// Readies the projectile as fired by <paramref name="source"/>: it takes the shooter's
		/// faction, and starts from the shooter's motion as <paramref name="createOrbit"/> makes it.
		/// </summary>
		public void Configure(OrbitObject source, Func<OrbitObject, OrbitLogic> createOrbit, OrbitObject target) {
			Init(source, ProjectileId);
			AimedTarget = target;
			if (source != null && createOrbit != null) {
				Orbit = createOrbit(source);
				Velocity = Orbit.Velocity;
			}
		}

		public void Awake() {
			// -1 marks that no local destruction time has been set yet.
			localDestructionTimeStamp = -1;
			localDestructionTimeStampSetTime = 0;
		}

		public virtual void Initialize(SYSALIN.Game.SpaceObjects.Controllers.NpcShooter shooter) {
			Shooter = shooter;
		}

		public void OnDestroy() {
			if (Source != null) {
				Source.OnDestroyed -= OnShooterDestroyed;
			}
			if (SyncedProjectilesSynchronizer.Instance != null
			    && SyncedProjectilesSynchronizer.Instance.npcProjectiles.TryGetValue(ProjectileId, out var registered) && registered == this) {
				SyncedProjectilesSynchronizer.Instance.npcProjectiles.Remove(ProjectileId);
			}
		}

		/// <summary>
		/// A projectile made to go with its shooter is destroyed when the shooter dies.
		/// </summary>
		public virtual void OnShooterDestroyed(OrbitObject shooterOrbitObject) {
			if (DestroysWhenShooterDestroyed) {
				DestroyProjectile();
			}
		}

		/// <summary>
		/// Flies one fixed step along its velocity, hitting what lies on the way, and expires once
		/// its lifetime is over.
		/// </summary>
		public virtual void FixedUpdate() {
			if (IsDestroyed) {
				return;
			}

			if (localDestructionTimeStamp < 0) {
				localDestructionTimeStampSetTime = PhotonNetwork.ServerTimestamp;
				localDestructionTimeStamp = localDestructionTimeStampSetTime + (int) (Lifetime * 1000);
			}

			Vector3 start = transform.position;
			Vector3 step = Velocity * fixedDeltaTime;
			transform.position = start + step;
			_lastPosition = start;

			if (step != Vector3.zero && CheckForCollision(start, step)) {
				return;
			}

			if (IsOutOfLifetime()) {
				OnExpired?.Invoke(transform.position, transform.rotation);
				DestroyProjectile();
			}
		}

		public void TrySpawnProjectilesOnDeath() {
		}


		public virtual bool OnImpact(IHitReceiver target, Vector3 impactPoint, Vector3 normal, float damage) {
			return false;
		}

		#endregion


		/// <summary>
		/// Looks along <paramref name="direction"/> (its length is the distance) for a target other
		/// than the projectile and its shooter, and impacts the first one that takes the hit.
		/// </summary>
		public virtual bool CheckForCollision(Vector3 startPoint, Vector3 direction) {
			viableTargets ??= new RaycastHit[8];
			viableTargetCount = Physics.RaycastNonAlloc(startPoint, direction.normalized, viableTargets, direction.magnitude, TARGET_MASK);
			for (int i = 0; i < viableTargetCount; i++) {
				var hit = viableTargets[i];
				var receiver = hit.collider != null ? hit.collider.GetComponentInParent<IHitReceiver>() : null;
				if (receiver == null || ReferenceEquals(receiver, this) || (Source != null && receiver.GameObject == Source.gameObject)) {
					continue;
				}

				if (ImpactTarget(receiver, hit.point, hit.normal, GetProjectileDamage(receiver))) {
					return true;
				}
			}

			return false;
		}

        public virtual float GetProjectileDamage(IHitReceiver target) {
	        return Damage != null ? Damage.Value : 0;
        }


		/// <summary>
		/// Damages a hostile orbit object it hit and tells the listeners; a friendly one is flown
		/// through (false). A projectile destroyed on impact explodes there.
		/// </summary>
		public bool ImpactTarget(IHitReceiver target, Vector3 point, Vector3 normal, float damage) {
			if (target == null || target.GameObject == null) {
				return false;
			}

			if (ShouldDamageOrbitObject(target, out OrbitObject hitOrbitObject)) {
				hitOrbitObject.ApplyHitDamage(damage, Source, DamageType, point, transform.rotation);
				OnDamagableHit?.Invoke(hitOrbitObject);
				DamagableHitEvent?.Invoke(hitOrbitObject);
			}
			else if (FactionData.IsFriendly(Faction, target.Faction)) {
				return false;
			}

			OnImpact(target, point, normal, damage);
			if (IsDestroyedOnImpact) {
				ExplodeEvent(point, transform.rotation);
			}

			return true;
		}

		/// <summary>
		/// False for a null target, a target whose GameObject is gone, or a friendly faction;
		/// otherwise true only when the target carries an OrbitObject, which is passed out for
		/// damage.
		/// </summary>
		public bool ShouldDamageOrbitObject(IHitReceiver target, out OrbitObject hitOrbitObject){
			hitOrbitObject = null;
			if (target == null ||
				target.GameObject == null ||
				FactionData.IsFriendly(Faction, target.Faction)) {
				return false;
			}

			hitOrbitObject = target.GameObject.GetComponent<OrbitObject>();
			return hitOrbitObject != null;
		}


		public virtual void ImpactEnvironment(Vector3 impactPoint, Vector3 normal) {
			return;
		}


		/// <summary>
		/// Takes the projectile out of the room's registry and out of the scene.
		/// </summary>
		public void DestroyProjectile() {
			if (IsDestroyed) {
				return;
			}

			var synchronizer = SyncedProjectilesSynchronizer.Instance;
			if (synchronizer != null && ProjectileId >= 0
			    && synchronizer.npcProjectiles.TryGetValue(ProjectileId, out var registered) && registered == this) {
				synchronizer.UnregisterNpcProjectile(this);
			}

			Destroy(gameObject);
		}

		public bool IsOutOfLifetime() {
			return localDestructionTimeStamp >= 0 && PhotonNetwork.ServerTimestamp >= localDestructionTimeStamp;
		}

		/// <summary>
		/// A hit that deals damage (shot down, e.g. by point defense) makes the projectile explode.
		/// </summary>
		public void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false) {
			if (CalculateRawDamage(damage, source, damageType, point, rotation, friendlyFire) > 0) {
				ExplodeEvent(transform.position, transform.rotation);
			}
		}

		public float CalculateRawDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false) {
			return IsInvulnerable ? 0 : damage;
		}

		public void InformOfHit(IDamageReceiver target, float damage, OrbitObject source, ImpactSize impactSize, DamageType damageType, Vector3 point, Quaternion rotation, bool isMine = false) {
			return;
		}


		public void ExplodeEvent(Vector3 pos, Quaternion rot, bool overrideInvulnerable = false) {
			if (IsDestroyed) {
				return;
			}

			OnExplode?.Invoke(pos, rot);
			if (spawnProjectilesOnDeath) {
				TrySpawnProjectilesOnDeath();
			}

			DestroyProjectile();
		}
		public void Heal(float healAmount, OrbitObject source = null) {
			return;
		}

		public virtual void AdjustAngularMultiplier(float newSpeed) {
		}

		#endregion
	}
}
