using System;
using System.Collections.Generic;
using Gameplay.NPC.AI;
using Gameplay.Tags;
using Gameplay.Utilities;
using Photon.Pun;
using SYSALIN.Client.Utils;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What the rest of the game asks of any orbit object: its stat mods and tags, faction,
    /// network view, motion, targeting and the ship it belongs to.
    /// </summary>
    public partial class OrbitObject
    {
        /// <summary>
        /// The life state of a body in space, as <see cref="BodyType"/> reports it.
        /// </summary>
        public enum CosmicBodyState
        {
            Active,
            BeingDestroyed
        }

        /// <summary>
        /// True once something has declared this object hostile and it fights back.
        /// </summary>
        [NonSerialized] public bool isAggressive;

        /// <summary>
        /// Objects that share this object's collisions: ships that registered it as one of
        /// their targetable parts.
        /// </summary>
        public readonly HashSet<OrbitObject> SharedCollisions = new HashSet<OrbitObject>();

        /// <summary>
        /// The AI that drives this object, if any; looked up once on this object.
        /// </summary>
        [NonSerialized] public NpcAI ssai;

        /// <summary>
        /// The archetype reference the spawner gave this object.
        /// </summary>
        [NonSerialized] public CsObjectReference archetypeReference;

        /// <summary>
        /// Set on objects that the development studio spawner created.
        /// </summary>
        [NonSerialized] public bool spawnedByDevelopmentStudio;

        /// <summary>
        /// True once the object has been spawned into a sector (not a prefab or a preview).
        /// </summary>
        [NonSerialized] public bool IsSpawned;

        /// <summary>
        /// The planet and star behaviours of a celestial body; null on everything else.
        /// </summary>
        public PlanetLogic PlanetLogic => GetComponent<PlanetLogic>();
        public StarLogic StarLogic => GetComponent<StarLogic>();

        /// <summary>
        /// The height level the object stands at, kept as the spawner worked it out.
        /// </summary>
        [NonSerialized] public float TerrainLevel;

        /// <summary>
        /// Set on asteroids.
        /// </summary>
        [SerializeField] public bool isAsteroid;

        public bool IsAsteroid => isAsteroid;

        /// <summary>
        /// The spawn configuration the object was made from, kept so it can be respawned alike.
        /// </summary>
        [NonSerialized] public object Config;

        private OrbitLogic _orbitLogic;
        private OrbitObjectControllers _controllers;

        /// <summary>
        /// Where controllers are added to this object.
        /// </summary>
        public OrbitObjectControllers Controller => _controllers ??= new OrbitObjectControllers(this);

        public PhotonView PV => photonView;

        public PhotonView GetView()
        {
            return photonView;
        }

        /// <summary>
        /// The network id of this object: its view id, or -1 without a view.
        /// </summary>
        public int GetId()
        {
            return photonView != null ? photonView.ViewID : -1;
        }

        public int NetworkId => GetId();

        /// <summary>
        /// The orbit object whose view has <paramref name="networkId"/>, or null.
        /// </summary>
        public static OrbitObject GetOrbitObject(int networkId)
        {
            var view = PhotonView.Find(networkId);
            return view != null ? view.GetComponent<OrbitObject>() : null;
        }

        public static bool IsDevelopmentStudioSpawned(OrbitObject orbitObject)
        {
            return orbitObject != null && orbitObject.spawnedByDevelopmentStudio;
        }

        public Faction MyFaction => FactionData.s_Instance.FactionysLUTintoMbType[faction];

        public CosmicBodyState BodyType => IsBeingDestroyed || IsDestroyed ? CosmicBodyState.BeingDestroyed : CosmicBodyState.Active;

        /// <summary>
        /// The spacecraft this object is or belongs to: itself, its topmost parent, or the craft
        /// that launched it.
        /// </summary>
        public SpaceCraft Ship
        {
            get
            {
                if (this is SpaceCraft craft) return craft;
                var root = GetRootSpatialParent() as SpaceCraft;
                return root != null ? root : sourceSpacecraft;
            }
        }

        public SpaceCraft ScObj => this as SpaceCraft;

        /// <summary>
        /// The archetype name: the prefab's name, without the "(Clone)" an instance gets.
        /// </summary>
        public string ArchetypeName => gameObject.name.Replace("(Clone)", string.Empty).Trim();

        public NpcAI SSAI
        {
            get
            {
                if (ssai == null) ssai = GetComponent<NpcAI>();
                return ssai;
            }
        }

        public CsObjectReference ArchetypeCSRef()
        {
            return archetypeReference;
        }

        /// <summary>
        /// The object's motion in space: position, velocity and where it heads next.
        /// </summary>
        public OrbitLogic OrbitLogic => _orbitLogic ??= new OrbitLogic(this);

        public OrbitLogic Physics => OrbitLogic;

        /// <summary>
        /// True when <paramref name="ship"/> may lock on and attack this object.
        /// </summary>
        public bool IsValidTarget(SpaceCraft ship)
        {
            return ship != null && ship != this && IsTargetable && !IsDestroyed && ship.CanTarget(this);
        }

        /// <summary>
        /// Puts one stat mod from <paramref name="source"/> on this object.
        /// </summary>
        public void ApplyStatMod(StatMod mod, IModifierSource source)
        {
            if (mod == null) return;
            mod._source = source;
            statCollection.ApplyModifier(mod);
            _modifierApplied?.Invoke(mod);
            _onModifiersChanged?.Invoke();
        }

        public void AddStatModifiers(IEnumerable<StatMod> mods)
        {
            if (mods == null) return;
            statCollection.ApplyModifiers(mods);
            foreach (var mod in mods)
            {
                _modifierApplied?.Invoke(mod);
            }
            _onModifiersChanged?.Invoke();
        }

        /// <summary>
        /// Takes off what <paramref name="source"/> put on this object; the mods it applied are
        /// found by their source, whatever stat they touch.
        /// </summary>
        public void RemoveModifier<TStat>(TStat stat, IModifierSource source)
        {
            statCollection.RemoveModifier(source);
            _onModifiersChanged?.Invoke();
        }

        /// <summary>
        /// True when the object carries every one of <paramref name="tags"/>; an empty or missing
        /// list names no tags, so it is false.
        /// </summary>
        public bool HasTags(CsTag[] tags)
        {
            if (tags == null || tags.Length == 0 || csTags == null) return false;
            foreach (var tag in tags)
            {
                if (Array.IndexOf(csTags, tag) < 0) return false;
            }
            return true;
        }

        /// <summary>
        /// Spawns <paramref name="prefab"/> as a child of this object at the world
        /// <paramref name="position"/>, turned by <paramref name="rotation"/> (a Quaternion, or
        /// Euler angles as a Vector3), named <paramref name="childName"/>, and hands the new
        /// object to <paramref name="onSpawned"/>. The arrival animation is not played here: the
        /// child is in place at once. False when nothing was spawned.
        /// </summary>
        public bool TryAddChildWithAnimation(Action<AbstractCloneStarObject> onSpawned, Vector3 position, object rotation, string childName, GameObject prefab, bool animate, object requester)
        {
            if (prefab == null) return false;
            var turn = rotation is Quaternion quaternion ? quaternion : rotation is Vector3 euler ? Quaternion.Euler(euler) : Quaternion.identity;
            var instance = Instantiate(prefab, position, transform.rotation * turn, transform);
            if (!string.IsNullOrEmpty(childName)) instance.name = childName;
            var spawned = instance.GetComponent<AbstractCloneStarObject>();
            if (spawned is OrbitObject child) child.SetSpatialParent(this);
            onSpawned?.Invoke(spawned);
            return spawned != null;
        }

        public T GetClosestInHierarchy<T>() where T : Component
        {
            return GetComponentInParent<T>();
        }

        public void SetReferenceCoordinates(Vector3 position, Quaternion rotation)
        {
            transform.SetPositionAndRotation(position, rotation);
        }

        /// <summary>
        /// The height the object stands at.
        /// </summary>
        public float GetTerrainLevel()
        {
            return transform.position.y;
        }
    }
}
