using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Modules;
using SYSALIN.Space.SpaceObjects;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using Gameplay;
using Gameplay.Damage;
using Gameplay.NPC;
using Gameplay.Tags;
using Gameplay.Utilities;
using SYSALIN.Game;
using Photon.Pun;
using Photon.Realtime;
using BufferedEvents.Impacts;
using Opsive.Shared.Events;
using EventHandler = Opsive.Shared.Events.EventHandler;


#if UNITY_EDITOR
using UnityEditor;
#endif

namespace SYSALIN.Space
{
    public partial class SpaceCraft : SYSALIN.Game.Scenarios.ClientRequestSyncObject, ISpaceCraft, ILevelScalingObject
    {
        public Dictionary<Type, ISpacecraftSystem> spacecraftSystems =
            new Dictionary<Type, ISpacecraftSystem>();

        // allows external controlsystems to get callbacks of when they are shot...
        // such as turrets, allowing them to target the shooter.
        private Action<OrbitObject> _aggressionChanged;

        public event Action<OrbitObject> AggressionChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(
                    System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add => _aggressionChanged += value;

            [System.Runtime.CompilerServices.MethodImpl(
                     System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove => _aggressionChanged -= value;
        }

        // allows systems to be notified when a ship's hostility status changes.
        public Action _onHostilityChanged;

        public Action OnHostilityChanged
        {
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _onHostilityChanged;
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => _onHostilityChanged = value;
        }

        // How close a target has to be before we get aggro'ed by npc faction ships.
        public const float AGGRESSION_RANGE = 1000f;

        public virtual bool IsStealth
        {
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => isStealth;
            [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => isStealth = value;
        }

        public float maximumSpeed;
        public bool immovable, isStealth, canBeAimAssisted;
        public ModifiableFloat passiveScanRadius;
        public ModifiableFloat attentionRadius;
        public SpaceCraftSize Size;

        // invoked when this ship is destroyed.
        public Action<SpaceCraft> OnDeath;

        // invoked when this ship has a warp in complete.
        public Action OnWarpIn;

        [SerializeField] public bool canTriggerCombatFeedback;

        public NpcVoidJumpPhase _impulsePhase;

        public virtual float MaximumSpeed
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => maximumSpeed;
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => maximumSpeed = value;
        }

        public bool CanTriggerCombatFeedback
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => canTriggerCombatFeedback;
        }

        public NpcVoidJumpPhase Phase
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _impulsePhase;
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => _impulsePhase = value;
        }

        public virtual Vector3 Velocity
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _velocity;
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => _velocity = value;
        }

        public virtual Vector3 AngularVelocity
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _angularVelocity;
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => _angularVelocity = value;
        }

        public Vector3 _velocity;
        public Vector3 _angularVelocity;

        public List<OrbitObject> _hostiles = new List<OrbitObject>();
        public ReadOnlyList<OrbitObject> _cachedHostilesReadOnly = null;

        public ReadOnlyList<OrbitObject> Hostiles
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _cachedHostilesReadOnly;
        }

        public readonly ICollection<OrbitObject> _sharedAggroComponents = new HashSet<OrbitObject>();

        public ICollection<OrbitObject> SharedAggroComponents
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _sharedAggroComponents;
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void OnPhotonInstantiate(PhotonMessageInfo info)
        {
            base.OnPhotonInstantiate(info);
            Name = "NPC Ship (CHANGE ME)";
        }

        public int _level = 0;

        public int Level
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _level;
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => _level = value;
        }

        public Action<int, LevelStatCollection> _onLevelDataLoaded = null;

        public Action<int, LevelStatCollection> OnLevelDataLoaded
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => _onLevelDataLoaded;
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => _onLevelDataLoaded = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LevelDataLoaded() => OnLevelDataLoaded?.Invoke(Level, null);

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsHostile(OrbitObject target) => CurrentHostilityPolicy.IsHostile(this, target);

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddHostile(OrbitObject target)
        {
            if (_hostiles.Contains(target)) return;

            _hostiles.Add(target);
            OnHostilityChanged?.Invoke();
            _aggressionChanged?.Invoke(target);
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveHostile(OrbitObject hostile)
        {
            if (!_hostiles.Contains(hostile)) return;

            _hostiles.Remove(hostile);
            OnHostilityChanged?.Invoke();
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveAllHostiles()
        {
            _hostiles.Clear();
            OnHostilityChanged?.Invoke();
        }

        public override GameSessionSector Sector
        {
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => sector;
            [System.Runtime.CompilerServices.MethodImpl(
             System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => sector = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(
                     System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            base.Awake();

            Size = SpaceCraftSize.Small;
            _cachedHostilesReadOnly = new ReadOnlyList<OrbitObject>(_hostiles);
            SpaceManager.Instance.AddCraft(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterSystem<T>(T system) where T : class, ISpacecraftSystem
        {
            spacecraftSystems[typeof(T)] = system;
        }

        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public T GetSystem<T>() where T : class, ISpacecraftSystem
        {
            return spacecraftSystems.TryGetValue(typeof(T), out var sys)
                ? sys as T
                : null;
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetImpulsePhase(NpcVoidJumpPhase phase)
        {
            _impulsePhase = phase;
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnOrbitSpaceObjectRemoved(GameSessionSector sector, OrbitObject orbitObject)
        {
            if (IsMine) sector.RemoveAllOrbitObject(orbitObject);
        }

        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void OnSpaceObjectDestroyed(OrbitObject o, GameSessionSector sector)
        {
            foreach (var obj in sector.GetAllMyOrbitObjects<OrbitObject>())
            {
                var playerTracker = obj.GetComponent<SessionPlayerTrackerComponent>();
                if (playerTracker != null)
                {
                    playerTracker.SpaceObjectRemoved(o);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void InformOfHit(IDamageReceiver target, float damage, OrbitObject source,
            ImpactSize impactSize, DamageType damageType, Vector3 point, Quaternion rotation, bool isMine = false)
        {
            var damageMessage = new DamageStringEvent(damage, this);
            EventHandler.ExecuteEvent<DamageStringEvent>(source.gameObject,
                "DamageTargetEventName", damageMessage);
            if (target.GetHealth() + target.GetShields() - damage <= 0 &&
                !((SpaceCraft)target).IsMine)
            {
                EventHandler.ExecuteEvent(gameObject,
                    "InformOtherOfKill", this, (SpaceCraft)target);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ApplyRawDamage(float damageGiven, OrbitObject attacker)
        {
            if (Destroyable != null)
            {
                var killer = ((SpaceCraft)attacker).NetPlayer;
                Destroyable.ReceiveRawDamage(damageGiven, attacker, killer);
            }
            else
            {
                base.ApplyRawDamage(damageGiven, attacker);
            }
            var target = (attacker as SpaceCraft)?._currentTarget as ISpaceCraft;
            if (target != null)
            {
                if (!IsHostile(target as OrbitObject))
                {
                    target.SetAggressiveTowards(this);
                    attacker.isAggressive = true;
                }
                SetAggressiveTowards(attacker);
            }
        }

        // Combat was initiated between this ship and one of its targets.
        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetAggressiveTowards(OrbitObject target)
        {
            AddHostile(target);

            GetView().RPC(nameof(NotifyAggressiveTowards), RpcTarget.Others, target.GetId());

            _aggressionChanged?.Invoke(target);
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [PunRPC]
        public void NotifyAggressiveTowards(int targetObjectId)
        {
            var target = OrbitObject.Find(targetObjectId);
            if (target != null)
            {
                AddHostile(target);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<ISpaceCraft> GetAdjacentAlliedShips(OrbitObject source)
        {
            foreach (var alliedShip in Sector.GetStarSystem().GetFactionAIShips(Faction))
            {
                if (alliedShip == this)
                    continue;

                // Return all ships in the same faction within AGGRESSION_RANGE.
                var distance = (alliedShip.transform.position - source.transform.position).magnitude;
                if (distance < AGGRESSION_RANGE)
                    yield return alliedShip as ISpaceCraft;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterTargetablePart(IDamageReceiver targetablePart)
        {
            ((OrbitObject)targetablePart).SharedCollisions.Add(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RegisterSharedAggro(OrbitObject sharedAggroOrbitObject)
        {
            SharedAggroComponents.Add(sharedAggroOrbitObject);

        }

        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RequestDelayedDestruction(float destructionDelay)
        {
            IsBeingDestroyed = true;

            StartCoroutine(DelayedDestruction(destructionDelay));
        }

        [System.Runtime.CompilerServices.MethodImpl(
        System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerator DelayedDestruction(float destructionDelay)
        {
            yield return Routines.WaitForSecondsRealtime(destructionDelay);

            sector.RemoveOrbitObject(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
            OnDeath?.Invoke(this);
            SpaceManager.Instance.RemoveCraft(this);

            gameObject.SetActive(false);

            base.OnDestroy();
        }

        [System.Runtime.CompilerServices.MethodImpl(
         System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual IEnumerable<Collider> GetColliders()
        {
            yield break;
        }
    }
}
