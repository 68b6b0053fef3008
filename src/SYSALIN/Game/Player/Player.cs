using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Combat;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Objects;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using SYSALIN.Utils;
using DG.Tweening.Plugins.Core.PathCore;
using Gameplay;
using Gameplay.Carryables;
using Gameplay.Damage;
using Gameplay.SpacePlatforms;
using Gameplay.Utilities;
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Camera;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Utility;
using Photon.Pun;
using Photon.Realtime;
using RSG;
using Steamworks;
#if ENABLE_INPUT_SYSTEM
using Opsive.UltimateCharacterController.Integrations.InputSystem;
#endif
using Opsive.Shared.Game;
using Opsive.Shared.Input;
using Opsive.Shared.Utility;
using Opsive.UltimateCharacterController.Character.Abilities.Items;
using UnityEngine;
using UnityEngine.Serialization;
using ResourceAssets;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A player controlled by a player.
    /// </summary>
    public partial class Player:
        AbstractEnvironmentalObject,
        IModifierSource,
        ISimulatedCharacter
    {
        #region Events
        public event Action<ICarrier, CarryableObject, ICarrier>
            OnAcquireCarryable = (carrier, carryable, previousCarrier) => { };

        public Action<Photon.Realtime.Player> ownerChange;

        /// <summary>
        /// Something that will modify some of player's stats.
        /// </summary>
        [NonSerialized]
        public List<StatMod> PlayerSeatModifiers;

        /// <summary>
        /// Something that will modify some of player's stats while seated in a ship.
        /// </summary>
        [NonSerialized]
        public List<StatMod> PlayerShipSeatModifiers;
        #endregion

        #region Variables
        public CustomCharacterLocomotion Locomotion;

        /// <summary>
        /// The carryable that was dropped.
        /// </summary>
        /// <param name="Carrier">The carrier that dropped the carryable.</param>
        /// <param name="Carryable">The carryable that was dropped.</param>
        public event Action<ICarrier, CarryableObject> OnRemoveCarryable = (carrier, carryable) => { };

        [NonSerialized]
        public Carrier Carrier;

        public int reClones;

        /// <summary>
        /// The time to automatically unlock the player's character after being knocked over
        /// </summary>
        public float _timeToAutoUnlock;
        /// <summary>
        /// True if the player is busy with something, such as opening a door.
        /// </summary>
        public bool _isBusy;
        public LifeState _state;

        public ModifiableFloat AsphyxiationVulnerability;
        public ModifiableFloat KineticVulnerability;
        public ModifiableFloat ElectricVulnerability;
        public ModifiableFloat EnergyVulnerability;
        public ModifiableFloat FireVulnerability;
        public ModifiableFloat FreezingVulnerability;
        public ModifiableFloat PhysicalVulnerability;
        public ModifiableFloat RadiationVulnerability;
        public ModifiableFloat VoidVulnerability;
        public ModifiableFloat Vulnerability;

        /// <summary>
        /// Multiply jetpack acceleration by this value. 1 = 100%.
        /// </summary>
        [FormerlySerializedAs("JetpackNormalMultiplier")]
        public ModifiableFloat JetpackThrust;

        /// <summary>
        /// Multiply jetpack acceleration by this value when dashing. 1 = 100%.
        /// </summary>
        [FormerlySerializedAs("JetpackDashMultiplier")]
        public ModifiableFloat JetpackDashThrust;

        public ModifiableFloat JetpackDashDuration;
        //a multiplier (1 being 100%) for how much oxygen is consumed compared to normal 
        public ModifiableFloat JetpackDashOxygenConsumptionMultiplier;
        //Cooldown in seconds
        public ModifiableFloat JetpackDashCooldown;

        public ModifiableFloat JetpackOxygen;

        public ModifiableFloat SwimmingZeroGravThrust;
        public ModifiableInt JetpackEnhanced;
        public ModifiableFloat PassiveHealingAmount;

        public ModifiableFloat PassiveHealingInterval;

        public ModifiableFloat PassiveHealingCap;

        public ModifiableFloat InstantCrypticWinChance;

        public ModifiableFloat CrypticSkill;

        public ModifiableFloat BreachRepairSkill;

        public ModifiableFloat PushForceCounter;

        public ModifiableFloat BatteryRechargeAmount;

        public ModifiableFloat EnhancementProficiency;

        public ModifiableFloat EnhancementDurationMultiplier;

        public ModifiableInt EnhancementRepairSkill;
        public ModifiableFloat CarryableThrowForce;

        /// <summary>
        /// Attributes of the player.
        /// </summary>
        public ILifeformParameters _parameters;

        public bool skipChangeScene = false;

        public bool isNavigatingArea = false;

        public ModifiableFloat passiveScanRadius;

        /// <summary>
        /// This player's health component, assuming it has one.
        /// </summary>
        public CustomCharacterHealth characterHealth;

        public Player _playerImplementation;
        public CharacterAtmosphericDataTracker _atmosphericDataTracker;

        #region Cinemachine
        public ISimulatedCharacter simulatedCharacterImplementation;
        public Rigidbody simulationRigidbody;
        public Action onCameraClear;
        public Action onCameraSetUp;
        public Collider[] ownedColliders;
        public Transform simulatedCameraTransform;
        public Action<bool> onEnterSimulation;
        public ISimulatedCollisionListener[] collisionListeners;
        public bool IsCurrentlyInSimulation;
        public MovingSpacePlatform CurrentSimulationPlatform;
        public PhysicsScene CurrentSimulationScene;
        public GameObject[] simulatedColliderGameObjects;
        public bool skipSimulationFrame;
        #endregion
        #endregion

        #region Implementations
        // Start of ILifeform implementations.

        public Action<Photon.Realtime.Player> OwnerChange
        {
            get { return ownerChange; }
            set { ownerChange = value; }
        }

        public bool IsInClearSpace { get; }

        public int ActorId
        {
            get { return Entity.ActorId; }
        }

        public bool
            IsDead
        {
            get { return State == LifeState.Dead; }
        }

        public bool
            IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; }
        }

        public ILifeformParameters Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        public LifeState State
        {
            get { return _state; }
            set { _state = value; }
        }

        public override bool ForceVisible
        {
            get { return true; }
        }

        // End of ILifeform implementations.

        // End of object implementations

        /// <summary>
        /// Clear the current payload.
        /// </summary>
        public void ClearPayload()
        {
            Carrier.ClearPayload();
        }

        /// <summary>
        /// Try to insert the carryable into this carrier.
        /// </summary>
        /// <param name="carryable">The carryable to insert.</param>
        /// <returns>A promise indicating if it can.</returns>
        public RSG.IPromise TryInsertCarryable(CarryableObject carryable)
        {
            return Carrier.CarryableHandler.TryInsertCarryable(carryable);
        }

        /// <summary>
        /// Try to release the currently held carryable.
        /// </summary>
        /// <returns>A promise indicating if it can.</returns>
        public RSG.IPromise TryReleaseCarryable()
        {
            return Carrier.CarryableHandler.TryReleaseCarryable();
        }

        /// <summary>
        /// Try to eject the carryable.
        /// </summary>
        /// <param name="velocity">The velocity to eject the carryable with.</param>
        /// <returns>A promise indicating if it can.</returns>
        public RSG.IPromise TryEjectCarryable(Vector3 velocity)
        {
            return Carrier.CarryableHandler.TryEjectCarryable(velocity);
        }

        /// <summary>
        /// Check if the carryable is accepted in this carrier.
        /// </summary>
        /// <param name="carryable">The carryable to check for.</param>
        /// <returns>True if the carryable is accepted.</returns>
        public bool DoesAccept(CarryableObject carryable)
        {
            return Carrier.CarryableHandler.DoesAccept(carryable);
        }

        /// <summary>
        /// True if the lifeform is in a terminal space.
        /// </summary>
        /// <value>True if in a terminal.</value>
        public bool
            IsInTerminal
        {
            get; set;
        }

        /// <summary>
        /// True if the player has a jetpack
        /// </summary>
        public virtual bool
            HasJetpack { get; set; }

        /// <summary>
        /// The payload carried by the object.
        /// </summary>
        /// <value>The payload.</value>
        public CarryableObject
            Payload
        {
            get { return Carrier.CarryableHandler.Held; }
        }

        /// <summary>
        /// The networked payload carried by the object.
        /// </summary>
        /// <value>The networked payload.</value>
        public CarryableObject
            NetworkedPayload
        {
            get { return Carrier.CarryableHandler.NetworkedCarryable; }
        }

        /// <summary>
        /// Get the handler for acquiring, releasing, and checking data on a carryable.
        /// </summary>
        /// <value>The carryable handler.</value>
        public CarrierCarryableHandler
            CarryableHandler
        {
            get { return Carrier.CarryableHandler; }
        }

        /// <summary>
        /// The Photon Player this Player instance is associated with.
        /// </summary>
        public Photon.Realtime.Player PhotonPlayer
        {
            get;
            protected set;
        }

        public int ReClones
        {
            get
            {
                return reClones;
            }
            set
            {
                reClones = value;
            }
        }

        /// <summary>
        /// The display name of this player.
        /// </summary>
        public override string DisplayName
        {
            get { return PhotonPlayer.NickName; }
        }
        #endregion

        #region Methods
        public override void Awake()
        {
            base.Awake();

            PhotonPlayer = photonView.Owner;
            State = LifeState.Alive;

            Carrier = gameObject.AddComponent<Carrier>();
            CarryableHandler.SetPickupForce(this.Locomotion.PlacementForce);
            CarryableHandler.OnReleaseCarryable += DropPayload;
            OnAcquireCarryable += PickUpPayload;
            Carrier.OnAcquireCarryable += (carrier, carryable, previousCarrier) => OnAcquireCarryable(carrier, carryable, previousCarrier);
            Parameters = GetComponent<PlayerParameters>();
            if (GetComponent<SYSALIN.Client.Player.PlayerRef>() == null)
            {
                gameObject.AddComponent<SYSALIN.Client.Player.PlayerRef>();
            }
        }

        public void RegisterResistances()
        {
        }

        public void RegisterJetpackStats()
        {
        }

        public void RegisterEctypeStats()
        {
        }

        public override void Start()
        {
            base.Start();

            passiveScanRadius.SetBaseValue(Parameters.PassiveScanRadius.Value);
            AsphyxiationVulnerability.SetBaseValue(Parameters.AsphyxiationVulnerability.Value);
            KineticVulnerability.SetBaseValue(Parameters.KineticVulnerability.Value);
            ElectricVulnerability.SetBaseValue(Parameters.ElectricVulnerability.Value);
            EnergyVulnerability.SetBaseValue(Parameters.EnergyVulnerability.Value);
            FireVulnerability.SetBaseValue(Parameters.FireVulnerability.Value);
            FreezingVulnerability.SetBaseValue(Parameters.FreezingVulnerability.Value);
            PhysicalVulnerability.SetBaseValue(Parameters.PhysicalVulnerability.Value);
            RadiationVulnerability.SetBaseValue(Parameters.RadiationVulnerability.Value);
            VoidVulnerability.SetBaseValue(Parameters.VoidVulnerability.Value);
            Vulnerability.SetBaseValue(Parameters.Vulnerability.Value);
            PlayerState.HasJoinedGame = true;
            ClientGame.Current?.AddPlayer(this);
        }

        public virtual void Update()
        {
            PhotonPlayer = photonView.Owner;
            OnOwnerChanged(this.PhotonPlayer);
        }

        /// <summary>
        /// Get the player by its Photon actor number.
        /// </summary>
        /// <param name="actor">The actor number.</param>
        /// <returns>A player.</returns>
        public static Player GetByActorId(int actor)
        {
            return SpaceObjectsAll.Singleton.ActivePlayers.Find(p => p.ActorId == actor);
        }

        /// <summary>
        /// Serialize or deserialize the player across the network.
        /// </summary>
        /// <param name="stream">The data stream.</param>
        /// <param name="info">The info.</param>
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            base.OnPhotonSerializeView(stream, info);
        }

        [PunRPC]
        public virtual void ReceiveSystemMessage(string message, string sound)
        {
        }
        [PunRPC]
        public virtual void ReceiveSystemHeader(string header, byte messageType)
        {
        }
        [PunRPC]
        public virtual void ReceiveSystemMessage(short classifierIndex, short actionIndex)
        {
             MessageHandler.SendServerMessage(new SystemMessage());
        }

        public void SetPayload(CarryableObject payload)
        {
            Carrier.CarryableHandler.Hold(payload);
        }

        /// <summary>
        /// Eject the player's held carryable. Only matters if the player is holding a carryable.
        /// </summary>
        /// <param name="velocity">The velocity to eject the carryable with.</param>
        public void
            EjectCarryable(Vector3 velocity)
        {
            Carrier.CarryableHandler.TryEjectCarryable(velocity);
        }

        /// <summary>
        /// Release the player's held carryable. Only matters if the player is holding a carryable.
        /// </summary>
        public void
            ReleaseCarryable()
        {
            Carrier.CarryableHandler.TryReleaseCarryable();
        }

        /// <summary>
        /// Called when a player drops a payload.
        /// </summary>
        /// <param name="carrier">The ICarrier</param>
        /// <param name="carryable">The dropped payload.</param>
        public virtual void DropPayload(ICarrier carrier, CarryableObject carryable)
        {
        }

        public virtual void
            OnLifeformStateChanged(ILifeform lifeform, LifeState state, DeathCause cause)
        {
        }

        /// <summary>
        /// Called when a player has acquired a payload.
        /// </summary>
        /// <param name="carrier">The ICarrier</param>
        /// <param name="carryable">The payload.</param>
        /// <param name="previousCarrier">The carrier the carryable was acquired from.</param>
        public virtual void
            PickUpPayload(ICarrier carrier, CarryableObject carryable, ICarrier previousCarrier)
        {
        }

        /// <summary>
        /// Network notification attached to a death event.
        /// </summary>
        /// <param name="cause">The manner of death to notify of</param>
        [PunRPC]
        public void NetworkNotifyDeath(DeathCause cause)
        {
            if (State != LifeState.Dead)
            {
                NotifyLifeformDeath(cause, ActorId);
            }
        }

        public void OnRespawn()
        {
        }


        #region UCC lifeform interfaces
        /// <summary>
        /// Kill this lifeform.
        /// </summary>
        /// <param name="deathCause">Specific cause of this Player's death.</param>
        public void Die(DeathCause deathCause)
        {
            if (this.State == LifeState.Dead)
            {
                return;
            }

            if (!CommonStatics.IsPlayerAlive(ParentEntity.ActorId))
            {
                Debug.LogWarning($"Dying, but no one to give carrier credit or kill to? Target is {ParentEntity.ActorId}");
            }

            //Let everyone know, including fellows in the carrier
            NotifyLifeformDeath(deathCause, ParentEntity.ActorId);

            //Immediately let people identify that this actor is dead.
            if (PhotonNetwork.IsMasterClient)
            {
                // Don't need to cross the network since we're already running it here.
                Parameters.NotifyDeath(deathCause);
            }

            PhotonView.RPC("NetworkNotifyDeath", RpcTarget.AllBuffered, deathCause);

            // Unregister ability hooks, quitting is also viewed as death rather than dropping out
            Entity.GetOrAdd<AbilityModifiersSystem>().UnregisterAll();

            // get out of the way, before we unregister, since this is dependent on it
            EnsureNotSeated();
        }

        #region CinemachineOverride




        /// <summary>
        /// An object to track what space platform it is on, given that this GameObject may have multiple platforms. 
        /// Can be either a SpaceObject in the Platform or the SpacePlatform script itself.
        /// </summary>
        public SpacePlatform Platform { get{ return null; } }

        /// <summary>
        /// An object to track what space platform it is on, given that this GameObject may have multiple platforms.
        /// Can be either a SpaceObject in the Platform or the Space Platform script itself.
        /// </summary>
        public SpacePlatform ZonedPlatform { get{ return null; } }

        #endregion
        #region ISpaceObject methods

        public override void
            SetAsChild(IOrbitObject child)
        {
            base.SetAsChild(child);
        }

        #endregion
        #region Lifeform Interface
        
        /// <summary>
        /// Heal the player.
        /// </summary>
        /// <param name="healAmount">The amount to heal.</param>
        /// <param name="source">The source of the healing.</param>
        public override void Heal(float healAmount, OrbitObject source = null)
        {
            if (healAmount <= 0 || (characterHealth.currentHealth >= characterHealth.maxHealth))
            {
                return;
            }
            characterHealth.Heal(Mathf.Abs(healAmount), source);

            characterHealth.enabled = true;
        }

        /// <summary>
        /// Apply damage to the character.
        /// </summary>
        /// <param name="damage">Amount of damage.</param>
        /// <param name="source">Where does it came from?</param>
        /// <param name="damageType">The damage type.</param>
        /// <param name="point">The world space damage location.</param>
        /// <param name="rotation">The world space damage rotation.</param>
        /// <param name="friendlyFire">Whether it was a friendly fire.</param>
        public override void ApplyHitDamage(float damage, OrbitObject source, DamageType damageType, Vector3 point, Quaternion rotation, bool friendlyFire = false)
        {
            if (!SpaceObjectsAll.Singleton.GodMode || damageType != DamageType.RealityHole)
            {
                PhotonView.RPC(nameof(ApplyHitDamageInternal), RpcTarget.AllBuffered, damage, source, damageType.Index, point, rotation, friendlyFire);
            }
        }

        [PunRPC]
        public virtual void ApplyHitDamageInternal(float damage, OrbitObject attacker, int damageTypeIndex, Vector3 point, Quaternion rotation, bool friendlyFire)
        {
            DamageType damageType = DamageTypesTable.Instance.DamageTypes[damageTypeIndex];
            //we set the health damage system
            characterHealth.enabled = true;
            if (!SpaceObjectsAll.Singleton.GodMode)
            {
                if (PhotonNetwork.IsMasterClient)
                {
                    var adjustedDamage = damage * Vulnerability.Value;
                    adjustedDamage = damageType.AdjustDamage(this, adjustedDamage);

                    DamageInfo damageInfo = new DamageInfo(attacker, adjustedDamage, damageType, point, rotation);
                    characterHealth.ActualDamage(damageInfo);
                }
            }
        }

        /// <summary>
        /// Set the type of defense for this player.
        /// </summary>
        /// <param name="defenseType">The defense type this player will have.</param>
        public void SetDefenseType(DefenseType defenseType)
        {
        }

        /// <summary>
        /// Gets or sets the current health.
        /// </summary>
        public override float HitPoints
        {
            get
            {
                return characterHealth.currentHealth;
            }
            set
            {
                characterHealth.currentHealth = value;
            }
        }
        #endregion

        #region Anti-Navigation Methods
        /// <summary>
        /// Make this player the character followed by the camera.
        /// </summary>
        public virtual void SetUpCamera()
        {
            SpaceObjectsAll.Singleton.CameraController.SimulatedCharacter = this;
            SpaceObjectsAll.Singleton.CameraController.Transitioning = false;
            OnCameraSetUp?.Invoke();
        }
        
        /// <summary>
        /// Called by the SpaceCameraController in a coroutine. 
        /// Cleanly leave the camera and restore movement systems.
        /// </summary>
        public virtual void ClearCamera()
        {
            var controller = SpaceObjectsAll.Singleton.CameraController;

            if (this.Equals(controller.SimulatedCharacter))
            {
                SpaceObjectsAll.PlayerCameraInput = null;
                controller.SimulatedCharacter = null;
            }
            foreach (var collider in ownedColliders)
            {
                collider.GetComponent<Collider>().enabled = true;
            }
            OnCameraClear?.Invoke();
        }

        public Action OnCameraClear { get { return onCameraClear; } set { onCameraClear = value; } }

        public Action OnCameraSetUp { get { return onCameraSetUp; } set { onCameraSetUp = value; } }
        #endregion

        #region ISimulatedCharacter Implementation

        public Opsive.UltimateCharacterController.Character.CharacterLocomotion Character { get { return Locomotion; } }

        public Collider[] CharacterColliders { get { return Locomotion.GetComponentsInChildren<Collider>(); } }

        public Collider[] SimulatedColliders { get { return ownedColliders; } set => ownedColliders = value; }

        public Transform SimulatedCameraTransform { get { return simulatedCameraTransform; } set => simulatedCameraTransform = value; }

        public Action<bool> OnEnterSimulation { get { return onEnterSimulation; } set => onEnterSimulation = value; }

        public ISimulatedCollisionListener[] CollisionListeners { get { return collisionListeners; } set => collisionListeners = value; }

        public bool IsBeingSimulated { get { return IsCurrentlyInSimulation; } set => IsCurrentlyInSimulation = value; }

        public MovingSpacePlatform SimulationPlatform { get { return CurrentSimulationPlatform; } set => CurrentSimulationPlatform = value; }

        public Rigidbody SimulationRigidbody { get { return simulationRigidbody; } set => simulationRigidbody = value; }

        public Rigidbody MainRigidbody => Locomotion.GetComponentInChildren<Rigidbody>();

        public Rigidbody Rigidbody => MainRigidbody;

        public Vector3 Velocity { get { return SimulationRigidbody.velocity; } set { SimulationRigidbody.velocity = value; } }

        public void OnTeleport(Vector3 pos, Quaternion rot, bool snapAnimator, bool stopAllAbilities)
        {
            SimulationRigidbody.position = pos;
            SimulationRigidbody.rotation = rot;
            Character.Teleport(pos, rot, snapAnimator);
        }

        public Vector3 AngularVelocity { get { return SimulationRigidbody.angularVelocity; } set { SimulationRigidbody.angularVelocity = value; } }

        public Vector3 Position { get { return Character.Position; } set { SimulationRigidbody.MovePosition(value); } }

        public Quaternion Rotation { get { return Character.Rotation; } set { SimulationRigidbody.MoveRotation(value); } }

        public void AddForce(Vector3 force)
        {
            SimulationRigidbody.AddForce(force, ForceMode.VelocityChange);
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            SimulationRigidbody.AddForce(force, mode);
        }

        public PhysicsScene SimulationScene { get { return CurrentSimulationScene; } set => CurrentSimulationScene = value; }

        public GameObject[] SimulatedColliderGameObjects { get { return simulatedColliderGameObjects; } set => simulatedColliderGameObjects = value; }

        public bool SkipSimulationFrame { get { return skipSimulationFrame; } set { skipSimulationFrame = value; } }

        #endregion
        #endregion
        #endregion
    }

}
