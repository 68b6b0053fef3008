/*
 * An AbstractBus subclass that exposes one typed Channel field for each view, UI and input event.
 * The generic arguments give each event's payload, in order. OnEnable stores the enabled bus in
 * the static instance. It then creates the channels and starts two redirect coroutines, each with
 * a default CancellationToken. Code should read Instance only after some bus has been enabled;
 * before that it is null.
 */
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Graphics;
using SYSALIN.Network;
using SYSALIN.Object;
using Gameplay.CompositeWeapons;
using Gameplay.Defects;
using Gameplay.Helm;
using UI.ObjectMarker;
using UI.PersonalLoadout;
using UnityEngine.UIElements;
using static VoipPanelController;
using UI.Core.Audio;
using SYSALIN.Client.Ship.Modules.Mediators;
using UnityEngine;
using UnityEngine.SceneManagement;
using UI;
using UI.MainHUD;
using UnityEngine.InputSystem;
using DG.Tweening;
using SYSALIN.GameLoopStateMachine;
using FMODUnity;
using System.Threading;
using UI.Core;
using SYSALIN.Client.Quests.SectorTwists;
using Photon.Pun.UtilityScripts;
using UnityEngine.Serialization;
using SYSALIN.Ship.Repair;
using Photon.Pun;
using Photon.Realtime;
using SYSALIN.Game;

namespace SYSALIN.Client
{
    public class ViewEventBus : AbstractBus
    {
        /// <summary>
        /// Set in OnEnable, so the most recently enabled bus wins. OnDisable does not clear it.
        /// </summary>
        public static ViewEventBus instance;
        /// <summary>
        /// Read-only access to the public static field: the enabled bus.
        /// </summary>
        public static ViewEventBus Instance { get => instance;}
        /// <summary>
        /// A channel with no type argument carries no payload; subscribers only learn that the
        /// event happened.
        /// </summary>
        public Channel OnPlayerHoveredNoInteractable;
        public Channel OnGravityScoopFull;
        public Channel OnGravityScoopItemRetrieved;
        /// <summary>
        /// Carries the hovered interactable; OnPlayerHoveredNoInteractable is its payload-free
        /// counterpart.
        /// </summary>
        public Channel<AbstractInteractable> OnPlayerHoveredInteractable;
        public Channel<string, short> OnSpeakerEventStarted;
        public Channel OnSpeakerEventEnded;
        /// <summary>
        /// Zone enter and exit carry the player and a zone string, while OnPlayerShipZoneChanged
        /// carries an OcclusionZoneType.
        /// </summary>
        public Channel<Game.Player.Player, string> OnPlayerShipZoneEnter;
        public Channel<Game.Player.Player, string> OnPlayerShipZoneExit;
        public Channel<OcclusionZoneType> OnPlayerShipZoneChanged;
        public Channel<bool> OnMagneticBootsToggle;
        public Channel<InteractionMode> OnInteractionModeChanged;
        public Channel<bool> OnInGameMenuToggle;
        public Channel<bool> OnLogbookToggle;
        /// <summary>
        /// global:: is required: inside SYSALIN.Client a bare Client would resolve to
        /// SYSALIN.Client, not the top-level Client namespace.
        /// </summary>
        public Channel<global::Client.Player.Interactions.InteractionInfo> OnInteractionInfoUpdated;
        /// <summary>
        /// Uses the same InteractionInfo type as OnInteractionInfoUpdated, so it needs the same
        /// global:: qualification.
        /// </summary>
        public Channel<global::Client.Player.Interactions.InteractionInfo> OnUseInteractionInfoUpdated;
        public Channel<global::Client.Player.Interactions.InteractionInfo> OnUseInteractionInfoRemoved;
        /// <summary>
        /// The payload is an InputAction, a float and a bool, in that order.
        /// OnHoldInteractionStarted carries only the InputAction and the bool.
        /// </summary>
        public Channel<InputAction, float, bool> OnCustomHoldInteractionStarted;
        /// <summary>
        /// Carries a float and a bool, with no InputAction.
        /// </summary>
        public Channel<float, bool> OnHoldInteractionProgressSet;
        public Channel<InputAction, bool> OnHoldInteractionStarted;
        public Channel<InputAction> OnHoldInteractionCancelled;
        public Channel<InputAction> OnHoldInteractionEnded;
        public Channel OnNoInteractionInfo;
        public Channel<ContextInfoViewModel> OnContextInfoUpdated;
        public Channel<string> OnShowQuickWarning;
        /// <summary>
        /// ContextInfo is qualified with global:: for the same reason as InteractionInfo.
        /// </summary>
        public Channel<EHubFlowMarkerTarget, Transform, global::Client.Player.Interactions.ContextInfo> OnHubFlowMarkerTargetRegistered;
        public Channel<EUrgencyMarkerTargetSource, Transform> OnHintMarkerTargetRegistered;
        public Channel<ShipExternalCamera.CameraType> OnShipExternalViewToggle;
        public Channel OnThrusterBoostActivatePressed;
        public Channel<SilentModeState> OnSilentModeChanged;
        public Channel<CompositeWeaponModule, bool> OnWeaponControlToggle;
        public Channel<CrypticCore> OnCrypticGameplayStarted;
        public Channel OnCrypticGameplayStopped;
        public Channel<float> OnDangerProximity;
        public Channel OnWeaponControlDeactivate;
        public Channel<bool> OnShipControlFreeLookChanged;
        public Channel<TerminalModuleMediator, bool> OnTerminalModuleToggle;
        public Channel<bool> OnGameTerminalToggle;
        public Channel<bool> OnWeaponZoom;
        /// <summary>
        /// Both payload values are shorts, passed in parameter order.
        /// </summary>
        public Channel<short, short> OnSystemMessage;
        public Channel<string, ShowHeader.EMessageType> OnSystemHeader;
        /// <summary>
        /// Carries a string, a Sprite and an int.
        /// </summary>
        public Channel<string, Sprite, int> OnWarningMessage;
        public Channel<RepairObject> OnRepairObjectStateChanged;
        public Channel<bool> OnLocalPlayerSpawnQueueChanged;
        public Channel<bool> OnLocalPlayerWarnedAsDeserter;
        public Channel<float> OnJetpackDash;
        public Channel<bool> OnJetpackDashMalfunction;
        public Channel OnLocalPlayerHitByEVAHunter;
        public Channel<PlayerHUD> OnLocalPlayerHUDStarted;
        public Channel OnNearSunArrivalWarning;
        public Channel<SectorTwist> OnSectorTwistEnabled;
        public Channel<AreaStatEffectApplier, bool> OnSectorAreaStatAffectChanged;
        public Channel<int> OnNearSunTemperatureWarning;
        /// <summary>
        /// global:: selects the top-level Gameplay namespace; without it, Gameplay here would
        /// resolve to SYSALIN.Gameplay first.
        /// </summary>
        public Channel<global::Gameplay.Quests.GameSessionSection, global::Gameplay.Quests.GameSessionSection> OnSectionsRefreshed;
        public Channel OnRadiationPulseArrivalWarning;
        public Channel OnRadiationPulseArrivalBuildup;
        public Channel<ShipDangerState> OnPlayerShipDangerState;
        public Channel<FocusCategoryInfo> OnPersonalLoadoutTerminalCloseUp;
        public Channel<HullState> OnHullStateChanged;
        public Channel<Defect> OnDefectStateChanged;
        public Channel OnTokenChange;
        public Channel OnCloneTubePlayerExit;
        public Channel OnGameEnding;
        public Channel OnNewRewardClaimed;
        public Channel OnRewardsListChanged;
        public Channel<bool> OnMarketingCameraToggle;
        public Channel<bool> OnUIToggle;
        public Channel<bool> OnExtendedInfoToggle;
        public Channel<HullBreach> OnBreachRepaired;
        public Channel<HullBreach> OnBreachUpdated;
        public Channel OnSystemForcedShutdown;
        public Channel OnMenuEnter;
        public Channel<bool> OnMenuVisibilityChanged;
        public Channel<bool> OnDropdownOpenChanged;
        public Channel OnResolutionUpdated;
        public Channel OnSettingsChanged;
        public Channel OnInputDeviceChanged;
        public Channel OnKeybindArrayRebuilt;
        /// <summary>
        /// Carries a bool and a ContextInfo; OnHideHintRequested has no payload.
        /// </summary>
        public Channel<bool, global::Client.Player.Interactions.ContextInfo> OnShowHint;
        public Channel OnHideHintRequested;
        /// <summary>
        /// Both VisualElement channels pass the element together with the IPanel involved.
        /// </summary>
        public Channel<VisualElement, IPanel> VEAddedtoPanel;
        public Channel<VisualElement, IPanel> VEUpdatedInPanel;
        /// <summary>
        /// Carries a sound type, a string and the panel.
        /// </summary>
        public Channel<UIAudioEventRef.ESoundType, string, IPanel> UIOneShot;
        public Channel<VisualElement, DefaultableLocalizedString, IPanel> VEContextCoupled;
        public Channel<int> OnPlayerRankedUp;
        public Channel<int> OnPlayerXpChanged;
        /// <summary>
        /// Carries a bool, an asset GUIDUnion and an int.
        /// </summary>
        public Channel<bool, GUIDUnion, int> OnPlaythroughRewardUnlockAttempt;
        /// <summary>
        /// The new modifier hides a member of the same name on AbstractBus, so code holding the bus
        /// as AbstractBus reaches the base member, not this one.
        /// </summary>
        public new Channel<bool> CursorVisibilityChanged;
        public Channel<bool> WheelMenuVisibilityChanged;
        public Channel OnSavingGame;
        public Channel<Metaquest> OnMetaquestCompleted;
        public Channel WaitingForGameStart;
        public Channel OnGameSessionStart;
        public Channel<GameSessionSector> OnSectorEntered;
        /// <summary>
        /// Carries two IState values, in parameter order.
        /// </summary>
        public Channel<IState, IState> OnGameStateChange;
        public Channel OnPlayerListUpdated;
        public Channel OnGameFadeOut;
        public Channel OnGameFadeIn;
        /// <summary>
        /// VoipPanelShowStates resolves through the static import of VoipPanelController.
        /// </summary>
        public Channel<VoipPanelShowStates, bool> VoipPanelConditionsChanged;

        public void OnDisable()
        {
            StopCoroutine(RedirectEventsAsync(new CancellationToken()));
            StopCoroutine(RedirectEventsAsyncStructs(new CancellationToken()));
        }

        public void OnEnable()
        {
            // The instance is set before the channels are created, so anything that reads Instance
            // during CreateChannels already gets this bus.
            instance = this;
            // Channels are created before the coroutines start, so the redirect coroutines run
            // against channels that already exist.
            CreateChannels();
            // A default CancellationToken can never be cancelled, so the token never ends these
            // coroutines.
            StartCoroutine(RedirectEventsAsync(new CancellationToken()));
            StartCoroutine(RedirectEventsAsyncStructs(new CancellationToken()));
        }
    }
}
