using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What other parts ask of a spacecraft: its presence, targets, body, sectors, owner and sync
    /// state.
    /// </summary>
    public partial class SpaceCraft
    {
        /// <summary>
        /// What the craft is attacking now.
        /// </summary>
        [System.NonSerialized] public OrbitObject _currentTarget;

        [System.NonSerialized] public ObjectSyncedState SyncedState = ObjectSyncedState.Active;

        /// <summary>
        /// Search radius of the default targeting.
        /// </summary>
        public float targetingRadius = AGGRESSION_RANGE;

        private AbstractTargeting _targeting;
        private SpaceCraftInfo _info;

        public SpaceCraftInfo Info => _info ??= new SpaceCraftInfo(this);

        /// <summary>
        /// The craft's combat figures, and its per-run stat bonuses by name.
        /// </summary>
        public SpaceCraftStatsPackage StatsPackage = new SpaceCraftStatsPackage();
        public readonly LotStatTable LotStats = new LotStatTable();

        /// <summary>
        /// True once the craft's stats are registered.
        /// </summary>
        public bool StatsFinalized => IsParentLoaded;

        /// <summary>
        /// Takes a hit described by <paramref name="damage"/>, as any hit on the craft is taken.
        /// </summary>
        public void TakeHit(Gameplay.Damage.DamageInfo damage)
        {
            if (damage == null) return;
            ApplyHitDamage(damage.Amount, damage.Attacker, damage.DamageType, damage.Point, damage.Rotation);
        }

        /// <summary>
        /// Marks the craft's state as live and in sync after a change its parts made.
        /// </summary>
        public void SetSynchedState()
        {
            SetSynchState(ObjectSyncedState.Active);
        }

        /// <summary>
        /// Set on derelict space hulks, which turrets leave alone.
        /// </summary>
        [SerializeField] public bool isSpaceHulk;

        public bool IsSpaceHulk => isSpaceHulk;

        /// <summary>
        /// The spacecraft that launched this one, if any.
        /// </summary>
        public new SpaceCraft Owner => sourceSpacecraft;

        /// <summary>
        /// The side the craft is on, as the target selectors compare it.
        /// </summary>
        SYSALIN.Game.SpaceObjects.AlignmentGroup SpaceObjects.ISpaceCraft.Owner => AlignmentGroup;

        /// <summary>
        /// The key the craft is filed under across the network: its view id.
        /// </summary>
        public int Key => NetworkId;

        /// <summary>
        /// How far the craft's signature reaches: what others can see it from.
        /// </summary>
        public float Signature => SignatureRadius;

        /// <summary>
        /// True for the players' own ship.
        /// </summary>
        public bool IsPlayerShip => this is PlayerControlledShip;

        private ShieldEnergyState _shieldEnergy;

        /// <summary>
        /// The id of the object in the craft's module slot; <see cref="OrbitObject.MaxId"/> while
        /// none is set.
        /// </summary>
        [System.NonSerialized] public int ModuleSlotObjectId = int.MaxValue;

        /// <summary>
        /// Set while the craft follows up a detection: it goes to look where something was seen.
        /// </summary>
        [System.NonSerialized] public bool IsDetectionInvestigationActive;

        /// <summary>
        /// The name of the craft's faction, as jump points are kept per faction; its number when
        /// the factions are not loaded.
        /// </summary>
        public string FactionName => FactionData.s_Instance != null ? MyFaction.FactionType.ToString() : faction.ToString();

        /// <summary>
        /// The craft as the object in space its controllers move: itself.
        /// </summary>
        public SpaceCraft SpaceObject => this;

        public Vector3 LocalPosition => transform.localPosition;

        /// <summary>
        /// The hull's hit points now and at most.
        /// </summary>
        public float HullCurrent => HitPoints;

        public float HullMax => MaxHitPointsValue;

        /// <summary>
        /// The energy of the craft's shield.
        /// </summary>
        public ShieldEnergyState ShieldEnergy => _shieldEnergy ??= new ShieldEnergyState(this);

        /// <summary>
        /// The controller of type <typeparamref name="T"/> on the craft or its parts, if any.
        /// </summary>
        public T GetControllerInChildren<T>() where T : Component
        {
            return GetComponentInChildren<T>();
        }

        /// <summary>
        /// The module of type <typeparamref name="T"/> the craft carries, if any.
        /// </summary>
        public T GetModuleInSlot<T>() where T : Component
        {
            return GetComponentInChildren<T>();
        }

        /// <summary>
        /// A shield's most and current energy; both 0 on a craft without a shield.
        /// </summary>
        public sealed class ShieldEnergyState
        {
            private readonly SpaceCraft _craft;

            public ShieldEnergyState(SpaceCraft craft)
            {
                _craft = craft;
            }

            public float Maximum => _craft.Shield != null ? _craft.Shield.MaxHp : 0f;

            public float Current => _craft.Shield != null ? _craft.Shield.Currenthp : 0f;
        }

        /// <summary>
        /// True while the craft is still there to be dealt with: not destroyed, not being destroyed.
        /// </summary>
        public bool IsValid()
        {
            return this != null && !IsDestroyed && !IsBeingDestroyed;
        }

        /// <summary>
        /// The controllers of type <typeparamref name="T"/> on the craft and its parts.
        /// </summary>
        public T[] GetControllers<T>()
        {
            return GetComponentsInChildren<T>();
        }

        public OrbitObject CurrentTarget
        {
            get => _currentTarget;
            set => _currentTarget = value;
        }

        /// <summary>
        /// The spacecraft that owns <paramref name="collider"/>.
        /// </summary>
        public static SpaceCraft ResolveComponentInChildrenFromCollider(Collider collider)
        {
            return collider != null ? collider.GetComponentInParent<SpaceCraft>() : null;
        }

        /// <summary>
        /// True while the craft is in the world: active and not being destroyed.
        /// </summary>
        public bool IsPresent => IsActive && !IsBeingDestroyed;

        /// <summary>
        /// The craft's target search: a radial one around the craft unless another was set.
        /// </summary>
        public AbstractTargeting Targeting
        {
            get
            {
                if (_targeting == null)
                {
                    _targeting = new RadialTargeting { radius = targetingRadius, sourceObject = this };
                }
                _targeting.targettingPosition = transform.position;
                return _targeting;
            }
            set => _targeting = value;
        }

        public OrbitLogic BodyWrapper => OrbitLogic;

        /// <summary>
        /// The sectors the craft is in now.
        /// </summary>
        public List<GameSessionSector> CurrentSectorsList
        {
            get
            {
                var list = new List<GameSessionSector>();
                if (Sector != null) list.Add(Sector);
                return list;
            }
        }

        /// <summary>
        /// The network player that owns this craft.
        /// </summary>
        public Photon.Realtime.Player NetPlayer => photonView != null ? photonView.Owner : null;

        /// <summary>
        /// The destroyable part that takes this craft's damage, if it has one.
        /// </summary>
        public DestroyableComponent Destroyable => GetComponent<DestroyableComponent>();

        /// <summary>
        /// Marks the craft as synced or asleep; an inactive craft is switched off.
        /// </summary>
        public void SetSynchState(ObjectSyncedState state)
        {
            SyncedState = state;
            if (state == ObjectSyncedState.InActive)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
