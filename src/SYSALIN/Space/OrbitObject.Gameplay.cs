using System;
using System.Collections.Generic;
using Gameplay.NPC.AI;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What the NPC abilities, missions, scenarios and target selectors ask of an orbit object:
    /// its archetype, its side, the mods put on it, how far it reaches and what wraps it.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// The side this object is on.
        /// </summary>
        [SerializeField] public AlignmentGroup alignmentGroup;

        /// <summary>
        /// The sides this object attacks.
        /// </summary>
        [SerializeField] public AlignmentGroup hostileTargets;

        /// <summary>
        /// Set on a part that broke away from the ship it belonged to.
        /// </summary>
        [NonSerialized] public bool IsDetached;

        private Action<StatMod> _modifierApplied;
        private readonly List<StatMod> _addedModifiers = new List<StatMod>();
        private ObjectDefinition _definition;
        private ICraftWrapper _craftWrapper;
        private ObjectCaptureUtility _captureUtility;

        /// <summary>
        /// Set on objects that can never be destroyed.
        /// </summary>
        [SerializeField] public bool isIndestructible;

        private Action<IDamageable, float> _onHitPointsChangedTo;
        private ObjectIdentity _identity;

        /// <summary>
        /// Raised with this object and its new hit points whenever they change.
        /// </summary>
        public event Action<IDamageable, float> OnHitPointsChanged
        {
            add => _onHitPointsChangedTo += value;
            remove => _onHitPointsChangedTo -= value;
        }

        public bool IsIndestructible => isIndestructible;

        /// <summary>
        /// The player who destroyed this object, once known.
        /// </summary>
        [NonSerialized] public Photon.Realtime.Player Destroyer;

        public void SetDestroyer(Photon.Realtime.Player destroyer)
        {
            Destroyer = destroyer;
        }

        /// <summary>
        /// True while an invulnerability modifier is on the object.
        /// </summary>
        public bool OpsInvincible => IsInvulnerable;

        /// <summary>
        /// True when the object is in a sector that is placed and active.
        /// </summary>
        public bool IsInActiveSector => Sector != null && Sector.IsActive;

        /// <summary>
        /// True when the local player's ship has scanned this object.
        /// </summary>
        public bool IsScanned
        {
            get
            {
                var ship = PlayerControlledShip.LocalPlayerShip;
                var scanner = ship != null ? ship.ScanComponent : null;
                return scanner != null && scanner.IsScanned(this);
            }
        }

        /// <summary>
        /// The radius in kilometres.
        /// </summary>
        public float RadiusKilometers => size / 1000f;

        /// <summary>
        /// Who this object is on the network and who can see it.
        /// </summary>
        public ObjectIdentity Identity => _identity ??= new ObjectIdentity(this);

        /// <summary>
        /// The aggro the object has drawn, which emitters and shared-aggro platforms add to.
        /// </summary>
        [NonSerialized] public float Aggro;

        /// <summary>
        /// Set while the object is blowing itself up.
        /// </summary>
        [NonSerialized] public bool _isSelfDestructing;

        /// <summary>
        /// Set while the craft rolls out of the line of fire.
        /// </summary>
        [NonSerialized] public bool IsBarrelRolling;

        private readonly Dictionary<Action<float, float>, UnityEngine.Events.UnityAction> _maxHealthListeners = new Dictionary<Action<float, float>, UnityEngine.Events.UnityAction>();

        /// <summary>
        /// The share of its speed the object is held to by slowing effects; 1 when none holds it.
        /// </summary>
        public readonly EventVariable<float> forcedVelocityScale = new EventVariable<float>(1f);

        /// <summary>
        /// The object the local player flies, if any.
        /// </summary>
        public static OrbitObject Local => PlayerControlledShip.LocalPlayerShip;

        /// <summary>
        /// The object's network id.
        /// </summary>
        public int Id => GetId();

        /// <summary>
        /// How fast and which way the object moves.
        /// </summary>
        public Vector3 velocity => OrbitLogic.Velocity;

        public Vector3 WorldVelocity => velocity;

        /// <summary>
        /// The destroyable part that takes damage for this object, if it has one.
        /// </summary>
        public DestroyableComponent host => GetComponent<DestroyableComponent>();

        /// <summary>
        /// The part of space the object is in: its sector.
        /// </summary>
        public GameSessionSector SpaceZone => Sector;

        /// <summary>
        /// How far out others circle this object: its reach.
        /// </summary>
        public float OrbitRadius => size;

        public float orbitRadius => OrbitRadius;

        public bool IsDead => IsDestroyed || IsBeingDestroyed;

        public bool IsPendingDestroy => IsBeingDestroyed || DestroyRequested;

        /// <summary>
        /// The topmost object this one is part of, else itself.
        /// </summary>
        public OrbitObject _rootSpaceObject => Owner;

        /// <summary>
        /// The name and kind of the object, as the debug search matches it.
        /// </summary>
        public string _fullString => $"{name} {GetType().Name}";

        /// <summary>
        /// Raised with the old and new maximum whenever the maximum hit points change.
        /// </summary>
        public event Action<float, float> maxHealthChanged
        {
            add
            {
                if (value == null || _maxHealthListeners.ContainsKey(value)) return;
                float last = MaxHitPointsValue;
                UnityEngine.Events.UnityAction listener = () =>
                {
                    float previous = last;
                    last = MaxHitPointsValue;
                    value(previous, last);
                };
                _maxHealthListeners[value] = listener;
                MaxHitPoints.OnValueChanged.AddListener(listener);
            }
            remove
            {
                if (value == null || !_maxHealthListeners.TryGetValue(value, out var listener)) return;
                _maxHealthListeners.Remove(value);
                MaxHitPoints.OnValueChanged.RemoveListener(listener);
            }
        }

        /// <summary>
        /// Raised whenever the object's invulnerability changes.
        /// </summary>
        public event Action invulnerableChanged
        {
            add
            {
                if (value == null) return;
                Invulnerability.OnValueChanged.AddListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), value.Target, value.Method));
            }
            remove
            {
                if (value == null) return;
                Invulnerability.OnValueChanged.RemoveListener((UnityEngine.Events.UnityAction)Delegate.CreateDelegate(typeof(UnityEngine.Events.UnityAction), value.Target, value.Method));
            }
        }

        private readonly Dictionary<Action<IOrbitObject, GameSessionSector>, Action<OrbitObject>> _destroyedWithSectorListeners = new Dictionary<Action<IOrbitObject, GameSessionSector>, Action<OrbitObject>>();

        /// <summary>
        /// Raised with the object and the sector it was in when it is destroyed.
        /// </summary>
        public event Action<IOrbitObject, GameSessionSector> Destroyed_WithSector
        {
            add
            {
                if (value == null || _destroyedWithSectorListeners.ContainsKey(value)) return;
                Action<OrbitObject> listener = destroyed => value(destroyed, destroyed.Sector);
                _destroyedWithSectorListeners[value] = listener;
                OnDestroyed += listener;
            }
            remove
            {
                if (value == null || !_destroyedWithSectorListeners.TryGetValue(value, out var listener)) return;
                _destroyedWithSectorListeners.Remove(value);
                OnDestroyed -= listener;
            }
        }

        /// <summary>
        /// Calls <paramref name="listener"/> with the object's faction and the player who
        /// destroyed it, once it is destroyed.
        /// </summary>
        public void AddListener_OnKilled(Action<int, Photon.Realtime.Player> listener)
        {
            if (listener == null) return;
            OnDestroyed += destroyed => listener(destroyed.Faction, destroyed.Destroyer);
        }

        public void AddAggro(float amount)
        {
            Aggro += amount;
        }

        /// <summary>
        /// The straight-line distance from the object to <paramref name="position"/>.
        /// </summary>
        public float DistanceTo(Vector3 position)
        {
            return Vector3.Distance(transform.position, position);
        }

        /// <summary>
        /// The hit points the object has left.
        /// </summary>
        public float GetCurrentWorkingHealth()
        {
            return HitPoints;
        }

        /// <summary>
        /// Blows the object up.
        /// </summary>
        public void DOKillselfDestruct()
        {
            _isSelfDestructing = true;
            Kill();
        }

        /// <summary>
        /// Raised with each stat mod put on this object.
        /// </summary>
        public event Action<StatMod> ModifierApplied
        {
            add => _modifierApplied += value;
            remove => _modifierApplied -= value;
        }

        public AlignmentGroup AlignmentGroup
        {
            get => alignmentGroup;
            set => alignmentGroup = value;
        }

        public AlignmentGroup HostileTargets
        {
            get => hostileTargets;
            set => hostileTargets = value;
        }

        /// <summary>
        /// The archetype this object is an instance of, as the spawner named it.
        /// </summary>
        public AbstractCloneStarObject CsArchetype => archetypeReference?.CsObject;

        /// <summary>
        /// The object that takes what hits this one: the topmost object it is part of, else itself.
        /// </summary>
        public OrbitObject Owner
        {
            get
            {
                var root = GetRootSpatialParent();
                return root != null ? root : this;
            }
        }

        /// <summary>
        /// How far the object reaches out from its centre.
        /// </summary>
        public float size => Radius > 0f ? Radius : signatureRadius;

        /// <summary>
        /// What the object was made from.
        /// </summary>
        public ObjectDefinition definition => _definition ??= new ObjectDefinition(this);

        /// <summary>
        /// The scenario references the object is filed under; added when the object has none yet.
        /// </summary>
        public Registration Registration
        {
            get
            {
                var registration = GetComponent<Registration>();
                return registration != null ? registration : gameObject.AddComponent<Registration>();
            }
        }

        /// <summary>
        /// What wraps this craft: a wrapper component on the object, else one over its own bounds.
        /// </summary>
        public ICraftWrapper CraftWrapper
        {
            get
            {
                var wrapper = GetComponent<ICraftWrapper>();
                return wrapper ?? (_craftWrapper ??= new OrbitObjectCraftWrapper(this));
            }
        }

        /// <summary>
        /// The magnet mine that holds this object, if any.
        /// </summary>
        public ObjectCaptureUtility CaptureUtility => _captureUtility ??= new ObjectCaptureUtility();

        /// <summary>
        /// True when a watcher with <paramref name="detectionPower"/> sees this object: it is not in
        /// stealth, or its stealth is no deeper than the watcher can see through.
        /// </summary>
        public bool IsVis(float detectionPower)
        {
            if (ForceVisible || !IsInStealth.Value || stealthEffect == null) return true;
            return stealthEffect._currentStealthValue <= detectionPower;
        }

        /// <summary>
        /// Puts <paramref name="mod"/> on this object under the source it carries, or under the
        /// mod itself when it carries none.
        /// </summary>
        public void AddModifier(StatMod mod)
        {
            if (mod == null) return;
            if (mod._source == null) mod._source = mod;
            statCollection.ApplyModifier(mod);
            _addedModifiers.Add(mod);
            _modifierApplied?.Invoke(mod);
            _onModifiersChanged?.Invoke();
        }

        /// <summary>
        /// Takes off the mods put on through <see cref="AddModifier"/>, which only the area
        /// abilities of an AI such as <paramref name="ai"/> use.
        /// </summary>
        public void RemoveModifiers(NpcAI ai)
        {
            foreach (var mod in _addedModifiers)
            {
                statCollection.RemoveModifier(mod.Source);
            }
            _addedModifiers.Clear();
            _onModifiersChanged?.Invoke();
        }

        /// <summary>
        /// What an orbit object was made from: the archetype asset and, for a station, the station
        /// archetype.
        /// </summary>
        public sealed class ObjectDefinition
        {
            private readonly OrbitObject _object;

            public ObjectDefinition(OrbitObject orbitObject)
            {
                _object = orbitObject;
            }

            /// <summary>
            /// The archetype the object was spawned from; the object's own asset id without one.
            /// </summary>
            public DefinitionSource Source
            {
                get
                {
                    var archetype = _object.CsArchetype;
                    return new DefinitionSource(archetype != null ? archetype.GetGuid() : _object.GetGuid());
                }
            }

            /// <summary>
            /// The station archetype when the object is a space station, else null.
            /// </summary>
            public AbstractCloneStarObject SpaceStation => _object.StationArchetype;
        }

        /// <summary>
        /// The asset an object definition names.
        /// </summary>
        public readonly struct DefinitionSource
        {
            public readonly GUIDUnion Guid;

            public DefinitionSource(GUIDUnion guid)
            {
                Guid = guid;
            }
        }

        /// <summary>
        /// The station archetype this object was built from, set by the spawner on stations.
        /// </summary>
        [NonSerialized] public AbstractCloneStarObject StationArchetype;

        /// <summary>
        /// An orbit object as the network sees it: the players who observe it, and its end.
        /// </summary>
        public sealed partial class ObjectIdentity
        {
            private readonly OrbitObject _object;

            public ObjectIdentity(OrbitObject orbitObject)
            {
                _object = orbitObject;
            }

            /// <summary>
            /// Raised with the object when it is destroyed.
            /// </summary>
            public event Action<OrbitObject> OnThisObjectDestroyed
            {
                add => _object.OnDestroyed += value;
                remove => _object.OnDestroyed -= value;
            }

            /// <summary>
            /// True when both objects are seen from the same sector, so whoever observes one
            /// observes the other.
            /// </summary>
            public bool ObserverIntersects(ObjectIdentity other)
            {
                return other != null && _object.Sector != null && _object.Sector == other._object.Sector;
            }
        }

        /// <summary>
        /// The magnet mine latched on an object.
        /// </summary>
        public sealed class ObjectCaptureUtility
        {
            public MagnetMineLink magnetMine;

            public MagnetMineLink MagnetMine => magnetMine ??= new MagnetMineLink();
        }

        /// <summary>
        /// A magnet mine and whether a player holds its other end.
        /// </summary>
        public sealed class MagnetMineLink
        {
            public bool isLinkedToPlayer;
        }
    }
}
