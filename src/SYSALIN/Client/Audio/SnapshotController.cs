/*
 * Keeps FMOD mix snapshots and global parameters in step with the local player's situation. Start
 * subscribes handlers to MessageHub events (menu, terminal, helm, boarding, spawn, respawn, space
 * entry, view mode, abilities and wreck platform changes) and to device lifeform state changes.
 * The message subscriptions go into one collection, which OnDisable and OnDestroy release. The
 * handlers turn StudioEventEmitter snapshots on or off and write 0 or 1 to global parameter
 * triggers, while Update polls air loss and in-space state every UPDATE_INTERVAL seconds.
 * Boarding, helm, spawn and platform handlers all read and write the same air-loss trigger, so its
 * value depends on the order in which those events arrive.
 */
using SYSALIN.Client.UI;
using SYSALIN.Core;
using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using FMOD;
using FMOD.Studio;
using FMODUnity;
using Gameplay.Helm;
using Gameplay.SpacePlatforms;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Events;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SYSALIN.Client.Audio
{
    public class SnapshotController : MonoBehaviour
    {
        /// <summary>
        /// Seconds between air-loss and in-space polls in Update, so those polls run at most ten
        /// times a second.
        /// </summary>
        private const float UPDATE_INTERVAL = 0.1f;
        /// <summary>
        /// Singleton slot written only by Awake, so the most recent Awake wins; nothing in this
        /// class clears it.
        /// </summary>
        private static SnapshotController _instance;
        public static SnapshotController Instance
        {
            get
            {
                return _instance;
            }
            private set
            {
                _instance = value;
            }
        }

        [SerializeField]
        private StudioEventEmitter inGameMenuSnapshotEmitter;
        [SerializeField]
        private StudioGlobalParameterTrigger airLossParameterTrigger;
        [SerializeField]
        private StudioGlobalParameterTrigger inSpaceParameterTrigger;
        [SerializeField]
        private StudioGlobalParameterTrigger jetpackParameterTrigger;
        [SerializeField]
        private StudioGlobalParameterTrigger boardingParameterTrigger;
        [SerializeField]
        private StudioGlobalParameterTrigger pilotInternalViewTrigger;
        [SerializeField]
        private StudioGlobalParameterTrigger pilotExternalViewTrigger;
        [SerializeField]
        private StudioGlobalParameterTrigger controllingTurretTrigger;
        [SerializeField]
        private float oxygenFractionThreshold;
        [SerializeField]
        private StudioEventEmitter pregameSnapshotEmitter;
        [SerializeField]
        private StudioEventEmitter insideClonetubeSnapshotEmitter;
        [SerializeField]
        private StudioEventEmitter dyingSnapshotEmitter;
        [SerializeField]
        private StudioEventEmitter spawnSnapshotEmitter;
        [SerializeField]
        private StudioEventEmitter insideTerminal;

        /// <summary>
        /// Owns the message subscriptions made in Start and OnPlatformSet, so they can all be
        /// released in one call.
        /// </summary>
        private readonly AutoUnsubscribeCollection ingameListener = new();

        /// <summary>
        /// FMOD id of the air-loss global parameter, read in Awake. While it equals the default id,
        /// Update skips polling entirely.
        /// </summary>
        private PARAMETER_ID airLossParameterId;
        private CharacterAtmosphericDataTracker _atmosphereData;
        /// <summary>
        /// Time.time after which Update runs the next poll.
        /// </summary>
        private float _nextUpdate;
        /// <summary>
        /// True between the start and end boarding events. While it is true, ExitInsideHelm does
        /// not recompute air loss.
        /// </summary>
        private bool _isBoardingInProgress;
        private bool _hasSpawnedOnce = false;

        public bool IsBoardingInProgress => _isBoardingInProgress;

        private CustomCharacterLocomotion _characterLocomotion;

        /// <summary>
        /// The wreck platform whose scrubber listener and object-count subscription are currently
        /// bound. OnPlatformSet replaces it.
        /// </summary>
        private SpacePlatform currentWreckPlatform;

        /// <summary>
        /// Resolves the air-loss parameter id before any Update can run, and resets the in-space
        /// and turret parameters to 0.
        /// </summary>
        public void Awake()
        {
            airLossParameterId = airLossParameterTrigger.ParameterDescription.id;
            inSpaceParameterTrigger.Value = 0.0f;
            controllingTurretTrigger.Value = 0.0f;
            Instance = this;

            if (ShardPlayerScene.PendingGameStart)
            {
                _hasSpawnedOnce = false;
            }
        }

        /// <summary>
        /// The two device-registry callbacks are registered directly rather than through
        /// ingameListener, so UnbindAll does not remove them.
        /// </summary>
        public void Start()
        {
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<bool>(StationEvents.SetTerminalOccupiedEvent, TerminalSnapshot));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<bool>(InGameMenuController.InGameMenuOpen, OnInGameMenuToggle));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<GameLoopStateMachine.IState, GameLoopStateMachine.IState>(GameLoopEvents.LocalGameStateChanged, OnLocalGameStateChanged));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<Gameplay.Helm.ShipExternalCamera.CameraType>(ShipExternalCamera.EventShipExternalViewToggled, OnShipExternalViewToggle));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe(ShipHelmController.ControlShipEvent, EnterInsideHelm));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe(ShipHelmController.StopControlShipEvent, ExitInsideHelm));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe(NetworkEvents.LocalRespawnCharacterEvent, ResetGameSnapshots));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<Ability, bool>(AbilityController.OnActivateAbilityCallback, OnAbilityActiveEvent));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<SYSALIN.Game.Player.Player>(ShardPlayerScene.CharacterEnterInhabitableEventName, ExitCloneTube));
            DeviceRegistry.GlobalInstance.GetWeapons().CallbackOnStateChanged(OnLifeformStateChanged);
            DeviceRegistry.GlobalInstance.GetOxygenTanks().CallbackOnStateChanged(OnLifeformStateChanged);
            // This can be null if the tracker does not exist yet. UpdateAirLoss does nothing while
            // it is null, and OnSpawnSequenceCompleted and ExitBoarding fetch it again.
            _atmosphereData = CharacterAtmosphericDataTracker.Instance;

            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<SYSALIN.Game.Player.Player>(
                EnvironmentalSpaceManager.ObjectWithCameraEnteredSpaceEvent, OnObjectEnteredSpace));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<SYSALIN.Game.Player.Player>(
                EnvironmentalSpaceManager.ObjectWithCameraLeftSpaceEvent, OnObjectLeftSpace));

            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe(ShardPlayerScene.StartBoardingEvent, EnterBoarding));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe(ShardPlayerScene.EndBoardingEvent, ExitBoarding));

            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe(NetworkEvents.LocalPlayerSpawnSequenceStartEvent, OnSpawnSequenceStarted));
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe(NetworkEvents.LocalPlayerSpawnSequenceCompleteEvent, OnSpawnSequenceCompleted));

            RegisterLocalPlayerCharacterLocomotion();

            // Applies a wreck platform that was set before the subscription below existed, so an
            // earlier EventCurrentPlatformWreckSet is not missed.
            SpacePlatform wreckPlatform = PlatformUtils.CurrentWreckPlatform;
            if (wreckPlatform != null)
                OnPlatformSet(wreckPlatform);
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe<SpacePlatform>(SpacePlatformEnvironment.EventCurrentPlatformWreckSet, OnPlatformSet));
        }

        /// <summary>
        /// Plays the terminal snapshot while a terminal is occupied, and stops it when the event
        /// reports false.
        /// </summary>
        public void TerminalSnapshot(bool obj)
        {
            if (obj)
            {
                insideTerminal.Play();
            }
            else
            {
                insideTerminal.Stop();
            }
        }

        public void RegisterLocalPlayerCharacterLocomotion()
        {
            CustomCharacterLocomotion characterLocomotion = ShardPlayerScene.GetCharacterLocomotion();
            _characterLocomotion = characterLocomotion;
        }

        /// <summary>
        /// The old platform's ScrubberListener is unbound before the new platform is stored. A null
        /// platform returns with nothing new bound.
        /// </summary>
        public void OnPlatformSet(SpacePlatform newPlatform)
        {
            if (currentWreckPlatform != null)
                ingameListener.Unbind(currentWreckPlatform.ScrubberListener);
            currentWreckPlatform = newPlatform;
            if (currentWreckPlatform == null) return;
            if (!airLossParameterId.Equals(default(PARAMETER_ID)))
                controllingTurretTrigger.Value = 0.0f;

            ingameListener.Bind(newPlatform.ScrubberListener);
            // Recomputes air loss whenever the new platform's object count changes. This
            // subscription is bound together with the platform's ScrubberListener, the same handle
            // that the next platform change unbinds.
            ingameListener.Bind(MessageHub.GlobalInstance.Subscribe(
                newPlatform.PlatformEvents.ObjectCountUpdated, UpdateAirLoss), newPlatform.ScrubberListener);
        }

        /// <summary>
        /// Example: a poll at Time.time 5.02 sets _nextUpdate to 5.12, so every frame before that
        /// skips both updates.
        /// </summary>
        public void Update()
        {
            if (!airLossParameterId.Equals(default(PARAMETER_ID)))
            {
                if (_nextUpdate < Time.time)
                {
                    _nextUpdate = Time.time + UPDATE_INTERVAL;
                    UpdateAirLoss();
                    UpdateInSpace();
                }
            }
            else
            {
                // When the air-loss id was not resolved, the in-game menu snapshot is stopped
                // whenever it is found playing.
                if (inGameMenuSnapshotEmitter.IsPlaying())
                    inGameMenuSnapshotEmitter.Stop();
            }
        }

        /// <summary>
        /// Writes 1 while the local character is affected by air loss, otherwise 0. Without both
        /// the tracker and a wreck platform, the parameter keeps its last value.
        /// </summary>
        public void UpdateAirLoss()
        {
            if (_atmosphereData == null || currentWreckPlatform == null)
                return;

            airLossParameterTrigger.Value = _atmosphereData.IsAffectedByAirLossEffect ? 1.0f : 0.0f;
        }

        public void UpdateInSpace()
        {
            // Leaves the in-space parameter unchanged until the helm controller and its character
            // IK target both exist.
            if (ShardPlayerScene.HelmController == null || ShardPlayerScene.HelmController.CharacterIKTarget == null)
                return;

            bool characterInSpace = ShardPlayerScene.HelmController.CharacterIKTarget.Manager.IsInSpace;

            inSpaceParameterTrigger.Value = characterInSpace ? 1.0f : 0.0f;
        }

        /// <summary>
        /// The IsPlaying checks stop a repeated open event from restarting the snapshot and a
        /// repeated close event from stopping it again.
        /// </summary>
        private void OnInGameMenuToggle(bool on)
        {
            if (on && inGameMenuSnapshotEmitter.IsPlaying() == false)
            {
                inGameMenuSnapshotEmitter.Play();
            }
            else if (!on && inGameMenuSnapshotEmitter.IsPlaying())
            {
                inGameMenuSnapshotEmitter.Stop();
            }
        }

        /// <summary>
        /// Matches on the runtime type name, so only a class named exactly Airlock triggers the
        /// platform's Airlock action. Deactivation does nothing.
        /// </summary>
        private void OnAbilityActiveEvent(Ability ability, bool active)
        {
            if (ability.GetType().Name == "Airlock" && active)
            {
                currentWreckPlatform.actionController.actionAnimator.Animate("Airlock", 1.0f, overrideActionVolume: true);
            }
        }

        /// <summary>
        /// Plays the spawn snapshot only on the Starting to Run transition, and only if the local
        /// player is alive at that moment.
        /// </summary>
        private void OnLocalGameStateChanged(GameLoopStateMachine.IState oldState, GameLoopStateMachine.IState newState)
        {
            if (oldState is GameLoopState.Starting && newState is GameLoopState.Run && !ShardPlayerScene.IsPlayerDead)
            {
                spawnSnapshotEmitter.Play();
            }
        }

        /// <summary>
        /// Releases every bound message subscription, including the current platform's.
        /// </summary>
        private void OnDisable()
        {
            ingameListener.UnbindAll();
        }

        /// <summary>
        /// On local respawn, clears the in-space and air-loss parameters and stops the dying
        /// snapshot that OnLifeformStateChanged may have started.
        /// </summary>
        private void ResetGameSnapshots()
        {
            inSpaceParameterTrigger.Value = 0.0f;
            airLossParameterTrigger.Value = 0.0f;
            if (dyingSnapshotEmitter != null)
                dyingSnapshotEmitter.Stop();
        }

        /// <summary>
        /// After each toggle exactly one pilot view parameter is 1. ThirdPersonCamera counts as
        /// external and any other camera type as internal.
        /// </summary>
        private void OnShipExternalViewToggle(Gameplay.Helm.ShipExternalCamera.CameraType cameraType)
        {
            if (cameraType == ShipExternalCamera.CameraType.ThirdPersonCamera)
            {
                // external view
                pilotExternalViewTrigger.Value = 1.0f;
                pilotInternalViewTrigger.Value = 0.0f;
            }
            else
            {
                //internal view
                pilotExternalViewTrigger.Value = 0.0f;
                pilotInternalViewTrigger.Value = 1.0f;
            }
        }

        #region Inhabitable state events

        private void EnterCloneTube(SYSALIN.Game.Player.Player player)
        {
            if (!ShardPlayerScene.LocalPlayerCharacterSource.Equals(player.ControlledCharacterSource)) return;
            insideClonetubeSnapshotEmitter.Play();
        }

        /// <summary>
        /// Subscribed to the character-enter-inhabitable event. The clone tube snapshot stops only
        /// when the player controls the local character.
        /// </summary>
        private void ExitCloneTube(SYSALIN.Game.Player.Player player)
        {
            if (!ShardPlayerScene.LocalPlayerCharacterSource.Equals(player.ControlledCharacterSource)) return;
            insideClonetubeSnapshotEmitter.Stop();
        }

        private void EnterInsideTurret()
        {
            controllingTurretTrigger.Value = 1.0f;
        }

        private void ExitInsideTurret()
        {
            controllingTurretTrigger.Value = 0.0f;
        }

        /// <summary>
        /// Entering the helm zeroes air loss.
        /// </summary>
        private void EnterInsideHelm()
        {
            if (airLossParameterTrigger.Value > 0)
                airLossParameterTrigger.Value = 0.0f;
        }

        /// <summary>
        /// On leaving the helm, air loss is recomputed unless boarding is in progress. The zero
        /// test skips this if something has already set air loss above 0.
        /// </summary>
        private void ExitInsideHelm()
        {
            if (!_isBoardingInProgress && airLossParameterTrigger.Value == 0.0f)
            {
                UpdateAirLoss();
            }
        }

        /// <summary>
        /// Boarding sets its own parameter to 1 and zeroes air loss. The flag stops ExitInsideHelm
        /// from restoring air loss until ExitBoarding runs.
        /// </summary>
        private void EnterBoarding()
        {
            _isBoardingInProgress = true;
            boardingParameterTrigger.Value = 1.0f;

            if (airLossParameterTrigger.Value > 0)
                airLossParameterTrigger.Value = 0.0f;
        }

        /// <summary>
        /// Re-reads the tracker singleton before recomputing, so UpdateAirLoss can work even if the
        /// tracker was missing at Start.
        /// </summary>
        private void ExitBoarding()
        {
            _isBoardingInProgress = false;
            boardingParameterTrigger.Value = 0.0f;

            if (airLossParameterTrigger.Value == 0.0f)
            {
                _atmosphereData = CharacterAtmosphericDataTracker.Instance;
                UpdateAirLoss();
            }
        }

        #endregion

        #region Local player has spawned

        /// <summary>
        /// Called for weapon and oxygen-tank state changes. It plays the dying snapshot when a
        /// homunculus lifeform is dead, checks the lifeform's current state rather than the
        /// reported one, and does not restart a snapshot that is already playing.
        /// </summary>
        public void OnLifeformStateChanged(ILifeform lifeform, LifeState a, DeathCause __)
        {
            if (lifeform.GetIdentityType() == IdentityType.Homunculus)
            {
                if (lifeform.GetCurrentState() == LifeState.Dead && !dyingSnapshotEmitter.IsPlaying())
                {
                    dyingSnapshotEmitter.Play();
                }
            }
        }

        //player has begun teleporting from the shuttle to the station
        public void OnSpawnSequenceStarted()
        {
            _hasSpawnedOnce = true;
        }

        /// <summary>
        /// If the tracker was missing at Start, it is fetched now and air loss is computed at once
        /// instead of waiting for the next poll.
        /// </summary>
        public void OnSpawnSequenceCompleted()
        {
            if (_atmosphereData == null)
            {
                _atmosphereData = CharacterAtmosphericDataTracker.Instance;
                UpdateAirLoss();
            }
        }
        #endregion


        /// <summary>
        /// Both entering and leaving space write the player's current jetpack state, so the
        /// parameter follows the jetpack whichever transition fired.
        /// </summary>
        private void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            jetpackParameterTrigger.Value = (environmentalObject as SYSALIN.Game.Player.Player).JetpackEquipped ? 1.0f : 0.0f;
        }

        private void OnObjectLeftSpace(IEnvironmentalObject environmentalObject)
        {
            jetpackParameterTrigger.Value = (environmentalObject as SYSALIN.Game.Player.Player).JetpackEquipped ? 1.0f : 0.0f;
        }

        private void OnPlayerJetpackEquipped(SYSALIN.Game.Player.Player player, bool isEquipped)
        {
            jetpackParameterTrigger.Value = isEquipped ? 1.0f : 0.0f;
        }

        /// <summary>
        /// The IsPlaying guards on both pregame methods mean repeated calls neither restart nor
        /// stop the snapshot a second time.
        /// </summary>
        public void StopPregameSnapshotEmitter()
        {
            if (pregameSnapshotEmitter.IsPlaying())
            {
                pregameSnapshotEmitter.Stop();
            }
        }

        public void PlayPregameSnapshotEmitter()
        {
            if (pregameSnapshotEmitter.IsPlaying() == false)
            {
                pregameSnapshotEmitter.Play();
            }
        }

        /// <summary>
        /// Unbinds here as well as in OnDisable, so destruction also releases the subscriptions.
        /// </summary>
        public void OnDestroy()
        {
            ingameListener.UnbindAll();
        }
    }
}
