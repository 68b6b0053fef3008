/*
 * Declares the bus's catalogue of typed Channel fields, grouped by game area, through which
 * game-state changes are published to subscribers. Each field's type arguments fix the values
 * Publish takes and the handler signature. One-value channels built with a bus whose payload class
 * derives from AbstractCloneStarObject also activate streaming and write to BusIPC; two- and
 * three-value channels only notify local handlers. No field has an initializer here, so each stays
 * null until assigned. The constructor marks the bus as root and then calls CreateChannels.
 */
using SYSALIN.Game;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using SYSALIN.Space;
using Gameplay.Carryables;
using SYSALIN.Game.SpaceObjects;
using System.Collections.Generic;
using SYSALIN.Galaxy;
using SYSALIN.Ship.Hull;
using Gameplay.AstralMap;
using SYSALIN.Ship.LogEvents;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Ship.Modules.Weapons;
using System;
using SYSALIN.Space.SpaceObjects;
using Gameplay.Atmosphere;
using Client.Player.Interactions;
using Gameplay.NPC.AI;
using SYSALIN.Ship.Status;
using Gameplay;
using Gameplay.CompositeWeapons;
using Gameplay.Defects;
using Gameplay.Enhancements;
using Gameplay.Quests;
using Gameplay.Ship.VoidJump;

/// <summary>
/// Summary: This is the root manager for all game data to be transmitted across the network.
/// </summary>

namespace SYSALIN.Network
{
    public partial class ModelEventBus : AbstractBus
    {
        #region Clone Star Game Model

        #region Atmosphere

        /// <summary>
        /// Three-value channel: its constructor reads three type names from the
        /// underscore-separated Id and resolves each with Type.GetType, so this channel's Id must
        /// hold three resolvable names.
        /// </summary>
        public Channel<int, string, string> OnPlayerGamePropertyChanged;

        /// <summary>
        /// If ClientGameState is a class deriving from AbstractCloneStarObject, publishing here
        /// also writes to BusIPC; otherwise only local handlers run.
        /// </summary>
        public Channel<ClientGameState> OnGameStateChanged;

        #endregion

        #region Lifeform

        public Channel<Player> OnPlayerAdded;

        /// <summary>
        /// Two-value channel: publishing calls handlers synchronously with the lifeform and the
        /// float, with no streaming activation.
        /// </summary>
        public Channel<ILifeform, float> OnLifeformIrradiationChanged;

        /// <summary>
        /// Handlers receive the lifeform, its LifeState and the DeathCause in that order, matching
        /// the argument order of Publish.
        /// </summary>
        public Channel<ILifeform, LifeState, DeathCause> OnLifeformStateChanged;

        public Channel<AbstractDoor> OnDoorOpened;

        public Channel<AbstractDoor> OnDoorClosed;

        /// <summary>
        /// The bool is passed unchanged as the second argument to each handler.
        /// </summary>
        public Channel<AbstractDoor, bool> OnDoorLockStateChanged;

        /// <summary>
        /// The four Room channels are separate, so a handler on one never sees values published on
        /// another.
        /// </summary>
        public Channel<Room, float> OnRoomOxygenLevelChanged;

        public Channel<Room, float> OnRoomTemperatureChanged;

        public Channel<Room, float> OnRoomPressureChanged;

        public Channel<Room, float> OnRoomIrradiationChanged;

        #endregion

        #region Spaceship

        /// <summary>
        /// Added and removed are separate channels, so a listener that tracks a sector's contents
        /// must subscribe to both.
        /// </summary>
        public Channel<GameSessionSector, OrbitObject> OnSectorOrbitObjectAdded;

        public Channel<GameSessionSector, OrbitObject> OnSectorOrbitObjectRemoved;

        /// <summary>
        /// Publish passes the orbit object and then the two sectors in the order the caller gives
        /// them.
        /// </summary>
        public Channel<OrbitObject, GameSessionSector, GameSessionSector> OnOrbitObjectSectorChanged;

        /// <summary>
        /// This is a separate channel from OnCarrierPayloadChanged below, so publishing one does
        /// not reach subscribers of the other.
        /// </summary>
        public Channel<ICarrier, CarryableObject> OnCarrierPayloadChangedToNull;

        public Channel<ICarrier, CarryableObject> OnCarrierPayloadChanged;

        public Channel<ISpaceCraft, CellModule> OnModuleAdded; //The spacecraft the cell module is stored in (player, asteroid, or other)
        public Channel<ISpaceCraft, CellModule> OnModuleRemoved; //The spacecraft the cell module is stored in (player, asteroid, or other)

        public Channel<Player> OnPlayerCloned;

        /// <summary>
        /// Each CellModule-and-bool channel is independent, and its bool reaches handlers exactly
        /// as published.
        /// </summary>
        public Channel<CellModule, bool> OnModulePhysicalStateChanged;

        public Channel<CellModule, bool> OnModuleDeconstructingChanged;

        public Channel<CellModule, bool> OnModulePowerStatusChanged;

        public Channel<Player, ImpulseJumpOutcome> OnHelmFlightMessage;
        #endregion

        #region Space Objects

        /// <summary>
        /// Destroyed, spawned and respawned are three distinct channels; only the respawn channel
        /// carries no sector.
        /// </summary>
        public Channel<OrbitObject, GameSessionSector> OnOrbitObjectDestroyed;

        public Channel<OrbitObject, GameSessionSector> OnOrbitObjectSpawned;

        public Channel<OrbitObject> OnOrbitObjectRespawned;

        public Channel<CarryableObject, GameSessionSector> OnCarryableConsumed;

        public Channel<ICarryablesSocket, Player, CarryableObject> OnCarryableInserted;

        /// <summary>
        /// IDamageable is an interface, so typeof(T).IsSubclassOf(AbstractCloneStarObject) is false
        /// and Publish never writes to BusIPC or activates streaming. The same holds for the other
        /// interface-typed one-value channels here.
        /// </summary>
        public Channel<IDamageable> OnDamagableHit;

        public Channel<IDamageable> OnDamagableDestroyed;

        public Channel<PlayerControlledShip> OnPlayerShipArrivedAtDestination;

        public Channel<IEnvironmentalObject> OnObjectEnteredSpace;

        public Channel<IOrbitObject, GameSessionSector> OnOrbitObjectDepartedToDestination;

        public Channel<Room> OnRoomFatallyDamaged;

        public Channel OnPowerBreakerFlipped;

        /// <summary>
        /// Raised when the ship's communications state changes.
        /// </summary>
        public Channel CommunicationsUpdated;

        public Channel<IEnvironmentalObject> OnObjectLeftSpace;

        /// <summary>
        /// Drone and turret EVA targeting use separate channels, each with its own threat-lifted
        /// channel below.
        /// </summary>
        public Channel<IDrone, Player> OnDroneTargetingEVA;

        public Channel<Turret, Player> OnTurretTargetingEVA;

        public Channel OnEVADroneThreatLifted;

        public Channel OnEVATurretThreatLifted;

        public Channel<ChairBase> OnChairFreed;

        public Channel<ChairBase> OnChairOccupied;

        /// <summary>
        /// Like every three-value channel, this one needs an Id whose parts 1 to 3 resolve with
        /// Type.GetType when it is constructed.
        /// </summary>
        public Channel<ISpaceCraft, CentralSystemState, bool> OnCentralSystemStateChanged;

        public Channel<Player, int, bool> OnHUDElementActivationStatusChanged;

        /// <summary>
        /// Carries the same int and bool payload as OnHUDElementActivationStatusChanged but without
        /// the Player argument; the two channels have separate subscribers.
        /// </summary>
        public Channel<int, bool> OnHUDElementActivationStatusChangedForAll;

        public Channel<Player, int, bool> OnPlayerAbilityActivationStatusChanged;

        public Channel<ICarryablesSocket, CarryableObject> OnCarryableEjected;

        public Channel<Player> OnPlayerRemoved;

        public Channel OnPlayerShipDeathInitiated;

        public Channel<IProximityMine> OnProximityMineTargetPlayership;

        public Channel<IDamageable, float> OnHitPointsChanged;

        public Channel<CellModule, bool> OnModuleAutoCoolingStateChanged;

        public Channel<VoidDriveModule, int, bool> OnImpulseDriveEngineStateChanged;

        public Channel<VoidDriveModule, ActivationSyncState> OnImpulseSyncChanged;

        public Channel<CellModule> OnModuleFailure;

        public Channel<ISpaceCraft, NpcVoidJumpPhase> OnImpulsePhaseChanged;

        public Channel<PlayerControlledShip, VoidJumpState, VoidJumpState> OnPlayerShipVoidJumpStateChanged;

        /// <summary>
        /// bool is a value type, so this one-value channel never streams or writes to BusIPC.
        /// </summary>
        public Channel<bool> OnVoidJumpVectorSet;

        public Channel<OrbitObject> OnOrbitObjectScanChanged;

        public Channel<WeaponHitInfo> OnWeaponProjectileHit;

        /// <summary>
        /// Projectile and missile kills publish on separate channels that share the OrbitObject and
        /// IDamageable payload.
        /// </summary>
        public Channel<OrbitObject, IDamageable> OnWeaponProjectileDestroyedObject;

        public Channel<OrbitObject, IDamageable> OnMissileDestroyedObject;

        #endregion

        #region Game: Missions & Scenarios & Quests
        public Channel<Mission> OnMissionStarted;

        public Channel<Mission, MissionResult> OnMissionEnded;

        public Channel<MissionBehaviourState> OnMissionBehaviourStarted;

        public Channel<MissionBehaviourState> OnMissionBehaviourPhaseChanged;

        public Channel<Objective, ObjectiveState> OnObjectiveStateChanged;

        public Channel<Quest> OnQuestFailed;

        #endregion

        #region ISS - Signature Detection System

        /// <summary>
        /// IOrbitObject is an interface, so this channel never activates streaming.
        /// </summary>
        public Channel<IOrbitObject> OnSignatureChanged;

        public Channel<ISpaceCraft, bool> OnSpaceCraftStartedLooking;

        public Channel<ISpaceCraft, bool> OnSpaceCraftHasFullyLooked;

        public Channel<ISpaceCraft> OnSpaceCraftHeardSignature;

        public Channel OnPlayerShipStartedBeingTracked;

        #endregion

        #region Log Events

        public Channel<LogEvent> OnLogEventSent;

        #endregion

        #region Miscellaneous

        public Channel<Player, bool> OnPlayerJetpackEquipped;

        public Channel<ILifeform, float> OnLifeformOxygenDepositChanged;

        public Channel<string> OnInteractionEventTriggered;

        #endregion

        #region Section and Sector

        public Channel<GameSessionSector> OnSectorTargetChange;

        public Channel<GameSessionSector, SectorVisibility> OnSectorVisibilityRequest;

        public Channel<GameSessionSector> OnSectorVisibilityChange;

        public Channel<GameSessionSector> OnSectorInfoRequest;

        public Channel<GameSessionSector> OnSectorInfoChange;

        /// <summary>
        /// Handlers receive the same List&lt;int&gt; reference that was published, so a change made
        /// by one handler is visible to later handlers and to the publisher.
        /// </summary>
        public Channel<List<int>> OnSectorHistoryChanged;

        public Channel<int> OnRemainingSectorLoot;

        public Channel<GameSessionSection, GameSessionSection, GameSessionSection> OnSectionChange;

        #endregion

        #region Astral Map
        // Astral Map Terminals and Feedback Monitors have synchronized states.
        public Channel<AstralMapTerminalState> OnAstralMapFeedbackStateRequest;

        public Channel<AstralMapTerminalState> OnAstralMapFeedbackStateChange;

        #endregion

        #region Fabricator, Alloy, and Biomass
        /// <summary>
        /// Alloys and biomass each have a plain channel and a Silent channel. These are distinct,
        /// so publishing one never reaches subscribers of its counterpart.
        /// </summary>
        public Channel<int> OnAlloysChanged;

        public Channel<int> OnBiomassChanged;

        public Channel<int> OnAlloysChangedSilent;

        public Channel<int> OnBiomassChangedSilent;

        public Channel<GUIDUnion, FabricatorModule.ItemUnlockType> OnItemAddedToSharedUnlockPool; // for general alert purposes
        #endregion

        public Channel<SpaceCraft, OrbitObject> OnSpaceCraftAggressiveTowards;

        public Channel<VoidJumpInstanceData> OnNpcImpulseJumperStateChanged;

        public Channel PlayerCharactersLoaded;

        /// <summary>
        /// The four reinforcement-call channels share the SummonInstanceData payload but have
        /// separate subscribers, so a listener for the whole sequence must subscribe to each.
        /// </summary>
        public Channel<SummonInstanceData> OnReinforcementCallStarted;

        public Channel<SummonInstanceData> OnReinforcementCallInterrupted;

        public Channel<SummonInstanceData> OnReinforcementCallCompleted;

        public Channel<SummonInstanceData> OnReinforcementCallEnabledInPlayerSector;

        /// <summary>
        /// Cast channels carry a BaseToggleableAbility, while the channel-stage channels below
        /// carry a BaseDurationAbility.
        /// </summary>
        public Channel<BaseToggleableAbility> OnNpcAbilityCastStarted;

        public Channel<BaseToggleableAbility> OnNpcAbilityCastCompleted;

        public Channel<BaseDurationAbility> OnNpcAbilityChannelStarted;

        public Channel<BaseDurationAbility> OnNpcAbilityChannelCompleted;

        /// <summary>
        /// Three-value channel: handlers receive the caster, the ContextInfo and the float in
        /// publish order.
        /// </summary>
        public Channel<OrbitObject, ContextInfo, float> OnNpcCastStarted;

        public Channel<OrbitObject> OnNpcCastEnded;

        public Channel OnRankChanged;

        public Channel<Player> OnLocalPlayerEnteredClonetube;

        public Channel<Player> OnLocalPlayerExitedClonetube;

        public Channel OnLocalToggleLogbookRequest;

        public Channel<Player, bool> PlayerInCloneTubeStateChanged;

        public Channel<Player> OnPlayerDied;

        public Channel<PlayerControlledShip, CruisingModeStatus> OnCruisingModeStatusChanged;

        #region network Local Player

        public Channel<ClassAbility, bool> OnLocalPlayerSelectedClassAbility;

        public Channel<ClassAbility> OnLocalPlayerUsedClassAbility;

        public Channel<ClassAbility> OnLocalPlayerClassAbilityEnteredCooldown;

        public Channel<bool> OnLocalPlayerClassAbilityUsableChanged;

        public Channel<Defect> OnDefectRepairedLocal;
        #endregion

        public Channel<Enhancement> OnEnhancementActivatedLocal;

        public Channel OnJetpackDashLocal;

        public Channel OnLocalPlayerCustomizationApplied;

        public Channel OnGrabbedItemBeingScooped;

        public Channel OnHullBreachRepairedLocal;

        #region FlightDeck
        public Channel OnFabricatingItemLocal;

        public Channel OnInscribingItemLocal;
        #endregion FlightDeck

        public Channel OnGameEnding;

        #endregion //Clone Star Game Model

        /// <summary>
        /// Construct a Bus within this Manager, a Channel for each model.
        /// </summary>
        public ModelEventBus()
        {
            // isRoot is assigned before CreateChannels runs, so anything CreateChannels reads from
            // it already sees true.
            isRoot = true;

            CreateChannels();
        }
    }
}
