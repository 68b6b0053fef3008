/*
 * Turns the player object on this client into the one local player and keeps its camera, input,
 * interaction handlers, impact damage and HUD in step with game events. Awake runs
 * SetAsLocalPlayer, which stores the static instance, gathers sibling components and subscribes to
 * global events. SetUpCamera (directly or through DelayedSetUpCamera) binds the camera, hooks the
 * oxygen attribute and starts a repeating battery recharge. ResolveImpact records the strongest
 * collision of a physics step, and FixedUpdate runs its queued callbacks once. OnDisable and
 * OnDestroy undo the subscriptions, and IsMine compares against the shared static instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Ship;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client;
using SYSALIN.Client.Combat;
using SYSALIN.Client.Player;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Ship;
using SYSALIN.Ship.Object;
using Cinemachine;
using DG.Tweening;
using DG.Tweening.Core;
using Opsive.Shared.Input;
using Opsive.Shared.Inventory;
using Opsive.Shared.StateSystem;
using Opsive.UltimateCharacterController.Camera;
using Opsive.UltimateCharacterController.Character;
using Opsive.UltimateCharacterController.Character.Abilities;
using Opsive.UltimateCharacterController.Crosshairs;
using Opsive.UltimateCharacterController.Inventory;
using Opsive.UltimateCharacterController.Items;
using Opsive.UltimateCharacterController.Items.Actions.Impact;
using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Gameplay.Carryables;
using Gameplay.Atmosphere;
using Gameplay.Damage;
using FMODUnity;
using Gameplay.SpacePlatforms;
using Gameplay.Tags;
using UnityEngine.Rendering;
using SYSALIN.Game;
using SYSALIN.Input;
using Gameplay.Quests;
using Opsive.UltimateCharacterController.Camera.ViewTypes;
using PlatformSystem;
using Menu;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The LocalPlayer is the component of the player controlled on this client. It sets up
    /// the camera, input and interaction handlers and keeps the HUD up to date for that player.
    /// </summary>
    public partial class LocalPlayer : Player, IShowCursorSource, IInputActionMapRequest
    {
        /// <summary>
        /// Maps each interaction handler to the callback that switches it on or off.
        /// RegisterInteractionHandler fills it, and UpdateInteractionHandlers looks up every entry
        /// of interactionHandlers here.
        /// </summary>
        public readonly Dictionary<AbstractInteractionHandler, Action<bool>> interactionHandlerEnablers = new Dictionary<AbstractInteractionHandler, Action<bool>>();
        /// <summary>
        /// Filled by SetAsLocalPlayer from the components on this GameObject. AddRange appends, so
        /// a second call would list each handler twice.
        /// </summary>
        public readonly List<AbstractInteractionHandler> interactionHandlers = new List<AbstractInteractionHandler>();
        public LocalPlayerInteractionState interactionState;
        public EvaHandler evaHandler;
        public InteractionInfoUpdater interactionInfoUpdater;
        public RaycastHandler raycastHandler;
        public PlayerInput playerInput;
        public CameraController cameraController;
        public SocketInteractionHandler socketInteractionHandler;
        public RoomPoint atmospherePoint;
        public bool _isInitialized;
        public AttributeManager attributeManager;
        /// <summary>
        /// Looked up by name in SetUpCamera. OnDestroy removes its update handler only when both
        /// this and attributeManager are set.
        /// </summary>
        public Opsive.UltimateCharacterController.Traits.Attribute OxygenDeposit;
        public bool initializedAsOwner = false;
        public bool interactionsEnabled = true;
        /// <summary>
        /// Backing field for Instance and I. SetAsLocalPlayer overwrites it, so the LocalPlayer
        /// that ran it last is the only one for which IsMine is true.
        /// </summary>
        public static LocalPlayer instance;
        /// <summary>
        /// Handle from the repeat scheduler created in SetUpCamera. OnDestroy hands it back so the
        /// recharge closure stops running.
        /// </summary>
        public RepeatEventScheduler.RepeatEventHandle batteryRechargeHandle;
        public event Action<AbstractInteractable> OnInteractableHoverUpdate;
        /// <summary>
        /// Seconds between battery ticks. It serves as the scheduler's delay and period and is also
        /// passed into the rubber-band step, which gives 20 ticks per second.
        /// </summary>
        public const float PLAYER_BATTERY_RECHARGE_INTERVAL = 0.05f;
        public SpacePlatform spacePlatform;
        /// <summary>
        /// Subtracted from the relative impact speed in ResolveImpact, so any hit slower than this
        /// counts as zero.
        /// </summary>
        public float MinImpactDamageSpeed;
        /// <summary>
        /// Upper cap on the speed left over after MinImpactDamageSpeed is subtracted.
        /// </summary>
        public float MaxImpactDamageSpeed;
        public float MaxImpactDamage;
        public DamageType ImpactDamageType;
        public Action OnLocalPlayerRespawn;
        /// <summary>
        /// Largest clamped impact speed recorded so far. ResolveImpact only records a new impact
        /// that beats it, and the destroyed-collider callback sets it back to zero.
        /// </summary>
        public float tickImpactDamageableSpeed;
        public Vector3 impactNormal;
        public Vector3 impactPoint;
        /// <summary>
        /// Callbacks queued by ResolveImpact. FixedUpdate runs them once and then clears them.
        /// </summary>
        public Action OnFixedUpdateStart;
        
        
        /// <summary>
        /// Accessor for the socket interaction handler. 
        /// </summary>
        public SocketInteractionHandler SocketInteractionHandler => socketInteractionHandler;

        /// <summary>
        /// Accessor for the camera control used by the player.
        /// </summary>
        public CameraController CamControl => cameraController;

        public RoomPoint AtmospherePoint => atmospherePoint;


        /// <summary>
        /// The `true &amp;&amp;` has no effect, so the object is persistent exactly when IsMine
        /// holds.
        /// </summary>
        public override bool PersistantObject => true && IsMine;
        /// <summary>
        /// Ownership is decided by reference against the static instance, not by Photon view
        /// ownership.
        /// </summary>
        public override bool IsMine => ReferenceEquals(this, SYSALIN.Game.Player.LocalPlayer.I);


        /// <summary>
        /// Setting this pushes the new value to every handler at once through
        /// UpdateInteractionHandlers, so each listed handler must already be registered.
        /// </summary>
        public bool InteractionsEnabled
        {
            get { return interactionsEnabled; }
            set
            {
                interactionsEnabled = value;
                UpdateInteractionHandlers();
            }
        }

        /// <summary>
        /// Collects every AbstractInteractionHandler on the GameObject, including ones added after
        /// SetAsLocalPlayer. It switches them off without switching them back on.
        /// </summary>
        public void UpdateHoverHandlers()
        {
            var handlers = GetComponents<AbstractInteractionHandler>();
            foreach (var inHandler in handlers)
            {
                inHandler.enabled = false; // Forces update on OnHover.
            }
        }

        public override bool HasJetpack
        {
            get
            {
                return base.HasJetpack;
            }
            set
            {
                base.HasJetpack = value;
                // Gaining a jetpack resets the use count to zero. Losing one leaves the count as
                // it was.
                if (value)
                {
                    gamedata.JetpackUseCount = 0;
                }
            }
        }

        /// <summary>
        /// Accessor for the LocalPlayer.
        /// </summary>
        public static LocalPlayer I => LocalPlayer.Instance;

        /// <summary>
        /// Accessor for the instance of the local player.
        /// </summary>
        public static LocalPlayer Instance
        {
            get { return LocalPlayer.instance; }
            set { LocalPlayer.instance = value; }
        }

        public LocalPlayerInteractionState InteractionState => interactionState;

        public static bool IsActive => LocalPlayer.Instance != null;

        /// <summary>
        /// Accessor for the raycast handler used for interactions with the player.
        /// </summary>
        public RaycastHandler RaycastHandler => raycastHandler;

        /// <summary>
        /// Accessor for the player input instance. Used to enable/disable player input.
        /// </summary>
        public PlayerInput PlayerInput => playerInput;

        //--------------------------------------------------------------------------
        // SetAsLocalPlayer
        //
        //---

        /// <summary>
        /// Sets this player as the local player and performs operations that should only be done on the
        /// local player.
        /// </summary>
        public void SetAsLocalPlayer()
        {
            Instance = this;
            GameplayManager.gameplayManager.localPlayer = this;

            attributeManager = GetComponent<AttributeManager>();
            evaHandler = GetComponent<EvaHandler>();
            interactionInfoUpdater = GetComponent<InteractionInfoUpdater>();

            raycastHandler = GetComponent<RaycastHandler>();
            interactionState = new LocalPlayerInteractionState(this);

            // Snapshot of the handlers present at this moment. UpdateInteractionHandlers iterates
            // this list, not the dictionary.
            interactionHandlers.AddRange(GetComponents<AbstractInteractionHandler>());

            if (CrosshairsManager.I != null)
            {
                CrosshairsManager.I.Player = transform;
            }

            playerInput = GetComponent<PlayerInput>();

            playerInput.InputActionMapRequestStart += OnInputActionMapRequestStop;
            playerInput.InputActionMapRequestStop += OnInputActionMapRequestStop;

            // Awake runs before OnEnable, and OnEnable removes these two handlers before re-adding
            // them, so each ends up subscribed only once.
            RealityManager.RealityMountain.OnRealityChanged += OnRealityChanged;

            CgGlobal.OnSystemMessageReceived += OnSystemMessageReceived;

            GameplayManager.OnOpenOrCloseMenu += OnMenuChanged;
            GameDirector.OnInventoryOpenNotify += OnInventoryModeSwitch;
            GameDirector.OnCraftingOpenNotify += OnInventoryModeSwitch;
            SYSALIN.Game.Missions.Mission.OnMissionStart += OnMissionStart;
            SYSALIN.Game.Missions.Mission.OnMissionEnd += OnMissionEnd;

            InventorySector.OnCarryableLoad += OnInventorySectorAdded;
            InventorySector.OnCarryablePickedUp += OnInventorySectorRemoved;

            // Applies the current menu state at once, so a UI that is already open is honoured
            // without waiting for the next open or close event.
            OnMenuChanged(GameplayManager.gameplayManager.isUiOpen);

            cameraController = GetComponent<CameraController>();

            socketInteractionHandler = GetComponentInChildren<SocketInteractionHandler>();

            ShowTagVisuals = false;
            RefreshTagVisuals = true;
        }

        public void OnLocalPlayerExitedClonetube(Player player)
        {
            RandomizeName();
        }

        /// <summary>
        /// Called on the start of the scene.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            // Runs right after base.Awake, so every LocalPlayer becomes the singleton as soon as
            // it is created.
            SetAsLocalPlayer();

            // Only the master client allocates a view id, and only when the stored id is still 0.
            if (MyPhotonViewId == 0 && PhotonNetwork.IsMasterClient)
            {
                PhotonNetwork.AllocateViewID(GetComponent<PhotonView>());
            }

            RandomizeName();

            if (playerActivation != null)
            {
                // Only entries 1 and 3 get both radii set to 0. The other entries keep their
                // values, and because the loop is bounded by Length, an array shorter than four
                // skips the missing indices.
                for (var i = 0; i < playerActivation.Length; i++)
                {
                    if (i != 1 && i != 3)
                    {
                        continue;
                    }

                    playerActivation[i].radiusMinimum = 0;
                    playerActivation[i].radiusMaximum = 0;
                }
            }
        }


        
        public void SyncHp()
        {
            // Clamps the old MyMaxHealth into the range 0 to localStats.health. With MyMaxHealth
            // 100 and health 80 the result is 80; with health 120 it is 100. Max health is
            // refreshed only afterwards, so the clamp uses the previous maximum.
            MyHealth = (int)Mathf.Clamp(MyMaxHealth, 0, localStats.health);

            LastHealth = MyHealth;

            MyMaxHealth = (int)localStats.GetStat(CsStat.MaxHealth);
        }


        public void StartedCryptic(CrypticCore cryptic)
        {
            PlayFabHandler.Log(
                $"An item was activated, but the interaction remained. {cryptic.triggerableItem.name}");

            // SapientComputer is handed the cryptic's OnTriggered so it can react when the item
            // fires.
            SapientComputer.I.ListenTo(cryptic.OnTriggered);
        }


        /// <summary>
        /// Triggers the OnHover for this handler to update it's hover state
        /// </summary>
        /// <param name="interactable"></param>
        public void ManualInteractableHoverUpdate(AbstractInteractable interactable)
        {
            // Local subscribers are notified first, then the static InteractionProvider raises its
            // hovered-changed event for the same interactable.
            OnInteractableHoverUpdate?.Invoke(interactable);
            global::Client.Player.Interactions.InteractionProvider.RaiseHoveredChanged(interactable);
        }

        public override void Update()
        {
            base.Update();

            // During the briefing, only base.Update runs. Crosshair placement, crosshair
            // visibility and the follow-target fallback are all skipped.
            if (GameplayManager.briefingNotDone)
            {
                return;
            }

            if (CrosshairsManager.I != null)
            {
                // With a camera controller the crosshair follows the third-person location in
                // world space; without one it is reset to its parent's origin.
                if (CamControl != null)
                {
                    CrosshairsManager.I.transform.position =
                        CamControl.ThirdPersonCrosshairsLocation;
                }
                else
                {
                    CrosshairsManager.I.transform.localPosition = Vector3.zero;
                }
            }

            // Crosshair visibility is reapplied every frame: shown for the owning instance, hidden
            // for any other.
            if (IsMine)
            {
                if (HUD.I != null)
                {
                    if (HUD.I.crosshair != null)
                    {
                        HUD.I.crosshair.SetVisible(true);
                    }
                }
            }
            else
            {
                if (HUD.I != null)
                {
                    if (HUD.I.crosshair != null)
                    {
                        HUD.I.crosshair.SetVisible(false);
                    }
                }
            }


            // Falls back to the camera transform as the follow target once cam exists. It only
            // fills an empty target and never replaces one.
            if (followTarget == null && cam != null)
            {
                followTarget = cam.transform;
            }
        }


        /// <summary>
        /// Gets the player's current sector.
        /// </summary>
        public void UpdateSector()
        {
            // Cleared first, so a failed lookup leaves the sector null instead of stale.
            sector = null;

            // Searches everything under the player's parent. A player with no parent gets null and
            // keeps sector null.
            var sectors = transform.parent?.GetComponentsInChildren<Sector>();

            if (sectors == null)
            {
                return;
            }

            // The first sector whose id equals sectorId wins, and later duplicates are ignored.
            foreach (var sect in sectors)
            {
                if (sect.sectorId == sectorId)
                {
                    this.sector = sect;
                    break;
                }
            }
        }

        public override void OnEnable()
        {
            base.OnEnable();

            RedeemStoreItem.OnItemRedeemed += OnItemRedeemed;

            RealityManager.RealityMountain.OnRealityChanged -= OnRealityChanged;
            RealityManager.RealityMountain.OnRealityChanged += OnRealityChanged;

            CgGlobal.OnSystemMessageReceived -= OnSystemMessageReceived;
            CgGlobal.OnSystemMessageReceived += OnSystemMessageReceived;

            // Limits DOTween's logging to errors only.
            DODebugSettings debugSettings = DOTween.debugSettings;
            debugSettings.logBehaviour = LogBehaviour.ErrorsOnly;
        }


        public void SetPlatform(SpacePlatform platform)
        {
            spacePlatform = platform;

            // The as-cast gives null for any SpacePlatform that is not a GamePlatform. IsFriendly
            // is read from it unconditionally below, so callers pass a GamePlatform.
            GamePlatform gamePlatform = platform as GamePlatform;

            // Only Tachi and Jundland platforms count as armed.
            var isArmed = gamePlatform is Tachi || gamePlatform is Jundland;

            CaptainHand.I.MyPlatform = gamePlatform;
            CaptainHand.I.IsArmed = isArmed;

            // Asks for at most 5 nearby foes. Only the first one is used below.
            GamePlatform[] foes = BaseLifeform.I.ClosestFoesIfFree(5, gamePlatform.IsFriendly);
            if (isArmed
                && !gamePlatform.IsFriendly
                && !BaseLifeform.I.InPeace
                && foes.Length > 0) // if platform supports weapons
            {
                SpacePlatform platformFoe = foes[0];
                // A provocation is recorded only when target lock was pressed and its recorded
                // time is 0. The stored time is the later of the previous value and now, so it
                // never moves backwards.
                if (BaseLifeform.I.PressedOnTargetLock
                    && BaseLifeform.I.PressedOnTargetLockAt == 0)
                {
                    PressedOnTargetlockCounter.I.ProvokedPlatformCaptain = new KeyValuePair<PlayerShip, float>(
                        platformFoe.GetComponent<PlayerShip>(),
                        Mathf.Max(
                            PressedOnTargetlockCounter.I.ProvokedPlatformCaptain.Value,
                            Time.time)
                    );
                }

                // Combat mode is set for an armed, hostile platform when not at peace and at least
                // one foe was found. Otherwise Default is set, but only when no command state is
                // set yet.
                SetCommandMode(CaptainHand.CommandState.Combat);
            }
            else if (CaptainHand.I.State == CaptainHand.CommandState.None)
            {
                SetCommandMode(CaptainHand.CommandState.Default);
            }

            // Checked after the combat and default branches, so a Dynae platform always ends in
            // Exploration mode, whatever was set just before.
            if (gamePlatform is Dynae)
            {
                SetCommandMode(CaptainHand.CommandState.Exploration);
            }


            // Fires if turns on/off sensors
            SensorSettings sensors = platform.GetComponentInChildren<SensorSettings>();
            if (sensors != null)
            {
                // Computed once and shared by the passive and active branches. Each branch passes
                // the larger of its own sensor capability and this signature.
                ulong selfSigStrength = GetSignatureStrength();
                if (sensors.PassiveOn)
                {
                    DetectedObject.SwitchForChangedPlatformSensorStatus(
                        this.spacePlatform,
                        sensors.PassiveRange,
                        Mathf.Max(sensors.PassiveCapability, (int)selfSigStrength)
                    );
                }

                if (sensors.ActiveOn)
                {
                    DetectedObject.SwitchForChangedPlatformSensorStatus(
                        this.spacePlatform,
                        sensors.ActiveRange,
                        Mathf.Max(sensors.ActiveCapability, (int)selfSigStrength)
                    );
                }

                if (sensors.PassiveOn || sensors.ActiveOn)
                {
                    // Compared before lastSignatureStrength is overwritten below, so an RPC is
                    // sent only when the signature actually changed.
                    bool sendSignal = (lastSignatureStrength != selfSigStrength);

                    if (gamedata != null)
                    {
                        // Keeps a high-water mark: the stored value only rises, to the best
                        // passive or active capability seen.
                        gamedata.MaxRecordedSensorCapability = Mathf.Max(
                            gamedata.MaxRecordedSensorCapability,
                            Mathf.Max(sensors.PassiveCapability, sensors.ActiveCapability)
                        );
                    }

                    lastSignatureStrength = selfSigStrength;

                    // OthersBuffered keeps the call in Photon's buffer, so players who join later
                    // also receive the latest signature. Only the owning view sends it.
                    if (sendSignal && photonView.IsMine)
                    {
                        photonView.RPC(
                            "SetSignatureStrength",
                            RpcTarget.OthersBuffered,
                            lastSignatureStrength
                        );
                    }
                }
            }

            if (gamePlatform is Luthor)
            {
                // The warp-drive mini tutorial starts only when tutorials are enabled, this one
                // exists, and it has not been completed.
                if (TutorialHandler.I.HasTutorials
                    && TutorialHandler.I.HasTutorial(Tutorial.TutorialId.MiniTutorial_COM_WarpDrivesPower)
                    && !TutorialHandler.I.HasCompletedTutorial(Tutorial.TutorialId.MiniTutorial_COM_WarpDrivesPower)
                   )
                {
                    TutorialHandler.I.StartTutorialSequence(Tutorial.TutorialId.MiniTutorial_COM_WarpDrivesPower);
                }
            }
        }


        public override void OnDisable()
        {
            base.OnDisable();

            // Unsubscribing a handler that was never added is a no-op for C# events, so these
            // removals are harmless on every instance.
            RedeemStoreItem.OnItemRedeemed -= OnItemRedeemed;

            AccessibilitySettingsCache.OnSettingsChanged -= OnSettingsChanged;

            RealityManager.RealityMountain.OnRealityChanged -= OnRealityChanged;

            CgGlobal.OnSystemMessageReceived -= OnSystemMessageReceived;

            LogHealth("DISABLED");
        }

        public void OnSettingsChanged()
        {
            // When the HUD is not in the hierarchy and the current reality is not the root one, it
            // is re-parented under the UI parent and the menu canvas sets it up again.
            if (!HUD.I.HasInstanceInHierarchy && !RealityManager.RealityMountain.IsRoot)
            {
                HUD.I.transform.SetParent(GameplayManager.gameplayManager.UIParent, false);
                MenuCanvas.I.FindAndSetupHud();
            }

            // Color-blind mode is read again on every settings change.
            GraphyManager.I.SetIsColorBlindFriendly(AccessibilitySettingsCache.UseColorBlindMode);
        }

        public void CarryableRemoved(
            ICarrier carrier,
            SYSALIN.Objects.CarryableObject carryable )
        {
            // Reacts only on the owning instance and only when this player was the carrier.
            if (!IsMine || carrier != this)
            {
                return;
            }

            // Blueprints are recognised either by their replicated item type or by a CarryItem
            // whose type is Blueprints. Either case opens the acquisition window.
            if (carryable is ReplicatedBlueprintsItem ||
                (carryable is SYSALIN.Objects.CarryItem carryItem && carryItem.CarryItemType == CarryItemType.Blueprints))
            {
                ModalWindowManager.ShowWindow(
                    blueprintAcquiredFromPalette,
                    assetCache.cachedBlueprintStrings.displayName,
                    Enums.CgModalIconType.Check,
                    new Vector2(DepotReplicator.BlueprintsReplicated, 0),
                    new DepotReplicator.ReplicateBlueprintsCallback(),
                    false
                );
            }
            else if (carryable.CarryItemType == CarryItemType.KeyCard_Bronze
                     || carryable.CarryItemType == CarryItemType.KeyCard_Empire
                     || carryable.CarryItemType == CarryItemType.KeyCard_Harvester
                     || carryable.CarryItemType == CarryItemType.KeyCard_MegaCorp
                     || carryable.CarryItemType == CarryItemType.KeyCard_Orion
                     || carryable.CarryItemType == CarryItemType.KeyCard_Pilgrim
                     || carryable.CarryItemType == CarryItemType.KeyCard_Platinum
                     || carryable.CarryItemType == CarryItemType.KeyCard_Red
                     || carryable.CarryItemType == CarryItemType.KeyCard_Rose)
            {
                HUD.I?.ShowMinimap();
            }
        }

        public bool IsOnPlayerShip()
        {
            // A missing database, definition or platform yields null here and false below.
            GamePlatform platform = GameDatabase.I?.platformDefinition?.gamePlatform;
            if (platform == null)
            {
                return false;
            }

            // Walks from this transform up through its parents and matches by name, not by
            // reference. Any ancestor named like the player platform counts, including the
            // player's own transform.
            Transform shipT = this.transform;
            while (shipT != null)
            {
                if (shipT.name == platform.name)
                {
                    return true;
                }

                shipT = shipT.parent;
            }

            return false;
        }

        public void ResolveImpact(
            UnityEngine.Vector3 otherBodyVelocity,
            UnityEngine.Vector3 velocity,
            UnityEngine.Vector3 normal,
            UnityEngine.Vector3 point,
            UnityEngine.Collider col)
        {

            // Works in the other body's frame. For example, a relative speed of 12 with Min 4 and
            // Max 5 gives 12 − 4 = 8, capped to 5. A relative speed of 3 gives −1, floored to 0.
            velocity = velocity - otherBodyVelocity;

            float speed = velocity.magnitude;

            speed -= MinImpactDamageSpeed;

            speed = Mathf.Max(speed, 0);

            speed = Mathf.Min(MaxImpactDamageSpeed, speed);

            // Only a strictly faster hit replaces the recorded one; an equal speed is ignored.
            if (speed > tickImpactDamageableSpeed)
            {
                tickImpactDamageableSpeed = speed;

                impactNormal = normal;
                impactPoint = point;

                // Clearing drops callbacks queued by weaker impacts, so only the strongest
                // collision before the next FixedUpdate is handled.
                OnFixedUpdateStart = null;
                OnFixedUpdateStart += ImapctAttemptedHandler;

                if(col != null)
                {
                    // Runs at the next FixedUpdate. Unity's overloaded == makes a destroyed
                    // collider compare equal to null, in which case the recorded speed is reset to
                    // 0.
                    OnFixedUpdateStart += (() => {
                        if (col == null) {
                            tickImpactDamageableSpeed = 0;
                        }
                    });
                }
            }
        }

        public void FixedUpdate()
        {
            // The callbacks run at most once per physics step, and clearing afterwards stops them
            // from repeating on the next step.
            if (OnFixedUpdateStart != null)
            {
                OnFixedUpdateStart();
                OnFixedUpdateStart = null;
            }
        }

        [PunRPC]
        public override void ReceiveSystemMessage(string message, string sound)
        {
            // A missing HUD or warning panel makes the message vanish silently.
            HUD.I?.warningPanel?.PostWarning(message, sound);
        }

        [PunRPC]
        public override void ReceiveSystemHeader(string header, byte messageType)
        {
            // Packs the header and type into event args, so CgGlobal subscribers, including this
            // class's own handler, receive it.
            CgGlobal.SystemMessageEventArgs args = new()
            {
                Header = header,
                MessageType = messageType,
            };

            CgGlobal.RaiseSystemMessageReceived(args);
        }

        [PunRPC]
        public override void ReceiveSystemMessage(short voiceIndex, short portraitIndex)
        {
            Datas.VoicedMessage msg = new Datas.VoicedMessage();

            msg.id = "";
            // The short indices are cast straight to their enum values and then queued for
            // playback.
            msg.portraitId = (Enums.PortraitId)portraitIndex;
            msg.voicedClipId = (Enums.VoicedClipId)voiceIndex;

            VoicedMessageQueue.I.ReceiveMessage(msg);
        }

        public void RegisterInteractionHandler(AbstractInteractionHandler interactionHandler, Action<bool> enableCallback)
        {
            // The indexer overwrites any earlier callback for the same handler instead of throwing
            // on a duplicate.
            interactionHandlerEnablers[interactionHandler] = enableCallback;
        }

        public void UpdateInteractionHandlers()
        {
            foreach (AbstractInteractionHandler handler in interactionHandlers)
            {
                // Looks each listed handler up by key. A handler that was never registered makes
                // the indexer throw KeyNotFoundException.
                interactionHandlerEnablers[handler](InteractionsEnabled);
            }
        }

        public override void DropPayload(ICarrier carrier, SYSALIN.Objects.CarryableObject carryable)
        {
            // The base drop runs before HeldCarryables is told, so listeners see the state after
            // the drop.
            base.DropPayload(carrier, carryable);
            HeldCarryables.RaiseRemoved(carrier, carryable);

            PlayFabHandler.Log(
                $"DropPayload local player {carryable.CarryItemId} - local id: {carryable.CarryItemLocalId}");
        }

        public override void OnLifeformStateChanged(ILifeform lifeform, LifeState state, DeathCause cause)
        {
            // Status is refreshed on every state change. OnDied is published only for Dead.
            UpdateLifeformStatus();
            if (state == LifeState.Dead)
            {
                OnDied.Publish(this);
            }
        }

        public override void PickUpPayload(ICarrier carrier, SYSALIN.Objects.CarryableObject carryable, ICarrier previousCarrier)
        {
            base.PickUpPayload(carrier, carryable, previousCarrier);
            // Raised after the base pickup, with the previous carrier passed through.
            HeldCarryables.RaiseAcquired(carrier, carryable, previousCarrier);
            PlayFabHandler.Log($"PickUpPayload local player {carryable.CarryItemId} - local id: {carryable.CarryItemLocalId}");
        }

        public void UpdateLifeformStatus()
        {
            // Reads the shared BaseLifeform state. When none exists nothing happens.
            LifeformStatus status = BaseLifeform.I?.CurrentState;

            if (status == null)
            {
                return;
            }

            if (status.status == LifeState.Dead)
            {
                // When grace was given, the carousel and captain menu close and a respawn
                // broadcast goes out. Otherwise the death tutorial starts, if it exists.
                if (status.graceGiven)
                {
                    HUD.I.OpenCarousel(false);
                    CaptainMenuManager.I.CloseCaptainMenu();
                    Messenger.Broadcast("OnLocalPlayerRespawn");
                }
                else
                {
                    if (TutorialHandler.I.HasTutorial(Tutorial.TutorialId.Tut_CMD_DeathTutorial))
                    {
                        TutorialHandler.I.StartTutorial(Tutorial.TutorialId.Tut_CMD_DeathTutorial);
                    }
                }

                // A damage vignette spawns only when the current ship has a last impact location.
                PlayerShip ship = GameplayManager.gameplayManager.currentShip;
                if (ship != null && ship.LastImpactLocation != null)
                {
                    VFX_DamageVignettePool.I.SpawnInPersonalSpace(ship.LastImpactLocation);
                }
            }
        }

        /// <summary>
        /// Updates the HUD status and the EVA ability when an ability of a player changes its activation state.
        /// </summary>
        /// <param name="player">The player whose ability state has changed.</param>
        /// <param name="ability">The ability whose state has changed.</param>
        /// <param name="status">The new status for the ability.</param>
        public void OnPlayerAbilityActivationStatusChanged(Player player, int ability, bool status)
        {
            // The two HUD status abilities update their indicators first. Every ability, these two
            // included, is then forwarded to the EVA handler.
            if (ability == (int)AbilityType.Hud_Gravity_Status)
            {
                if (HUD.I != null)
                {
                    HUD.I.hudGravityStatus.state = status;
                }
            }
            else if (ability == (int)AbilityType.Hud_Atmosphere_Status)
            {
                if (HUD.I != null)
                {
                    HUD.I.hudAtmosphereStatus.state = status;
                }
            }

            if (evaHandler == null)
            {
                return;
            }

            // True starts the ability; false stops it, with the second argument set to true.
            if (status)
            {
                evaHandler.AttemptAbility(ability);
            }
            else
            {
                evaHandler.StopAbility(ability, true);
            }
        }

        public override void OnDestroy()
        {
            // Steps before the IsMine check run for every instance. Removing handlers that were
            // never added is a no-op.
            if (batteryRechargeHandle != null)
            {
                RepeatEventScheduler.Instance?.Remove(batteryRechargeHandle);
            }

            PlayerVideoChatManager.RequestSessionDissolve();
            InputService.RemoveInputActionMapRequest(this);

            RealityManager.RealityMountain.OnRealityChanged -= OnRealityChanged;

            GameplayManager.OnOpenOrCloseMenu -= OnMenuChanged;

            GameDirector.OnInventoryOpenNotify -= OnInventoryModeSwitch;
            GameDirector.OnCraftingOpenNotify -= OnInventoryModeSwitch;
            SYSALIN.Game.Missions.Mission.OnMissionStart -= OnMissionStart;
            SYSALIN.Game.Missions.Mission.OnMissionEnd -= OnMissionEnd;

            CrypticCore.OnCrypticDestroyed -= OnItemDeactivated;
            CrypticCore.OnCrypticsDestroyed -= OnItemsDeactivated;
            CrypticCore.OnCrypticActivated -= OnItemActivated;

            InventorySector.OnCarryableLoad -= OnInventorySectorAdded;
            InventorySector.OnCarryablePickedUp -= OnInventorySectorRemoved;

            if (attributeManager != null && OxygenDeposit != null)
            {
                OxygenDeposit.onValueUpdated -= OnOxygenUpdate;

                // Removes the attribute manager component, but only inside this branch.
                Destroy(attributeManager);
            }

            // The remaining steps run only for the instance that is the current singleton.
            if (!IsMine)
            {
                return;
            }

            HUD.I?.crosshair?.SetVisible(false);

            // A root player is not under the probe controller either.
            if (transform.parent == null || !transform.parent.name.Equals(typeof(ProbeController).Name))
            {
                // The probe controller is destroyed unless the player's direct parent is named
                // after ProbeController.
                ProbeController.Destroy();
            }

            // Ends any pause this object holds.
            GamePauseHandler.EndPause(this);
        }

        public void PlayerEnteredRoom(Photon.Realtime.Player photonViewOwner, GameObject photonViewGameObject)
        {
            // Without an owner, or without a LocalPlayer on the spawned object, nothing runs.
            if (photonViewOwner == null)
            {
                return;
            }

            LocalPlayer lp = photonViewGameObject.GetComponent<LocalPlayer>();

            if (lp == null)
            {
                return;
            }

            // Loot errors are logged and swallowed, so the data load, intro and activation below
            // still run.
            try
            {
                lp.SpawnInLooting();
            }
            catch (Exception ex)
            {
                PlayFabHandler.LogError("Loot Table Error: " + ex.Message);
            }

            string dataFinderPath = SYSALIN.utils.GetComponentPath(RoomAlignmentBehaviour.lastFinder, DataFinder.instance.transform, "/");

            // Data is loaded under a key made from the owner's actor number, at the path of the
            // last finder relative to the DataFinder instance.
            DataFinder.Load(DataFinder.instance, $"{photonViewOwner.ActorNumber}", dataFinderPath);

            ShowGameplayIntro();

            decalOrigin = cam.transform;

            // Only activation entry 0 is switched on here.
            playerActivation[0].enabled = true;
        }

        public override void SetUpCamera()
        {
            // A key of 0 returns before anything is set up, so no oxygen hook and no battery
            // recharge are created.
            if (MyKey == 0)
            {
                return;
            }

            // For example, key 7 with view id 1001 gives "7_1001".
            PlayerId = $"{MyKey}_{MyPhotonViewId}";

            photonId = photonView.ViewID;

            // Aim assist components are assigned before base.SetUpCamera so the base setup sees
            // them.
            cameraController.m_AimAssist = gameObject.GetComponent<AimAssist>();
            cameraController.m_CharacterAimAssist = gameObject.GetComponent<CharacterAimAssist>();

            if (chadtuated)
            {
                SpacePlatformCameraController spcc = GetComponentInChildren<SpacePlatformCameraController>(true);

                spcc.platform = ShipManager.instance.platforms[0];
            }

            VFX.Authority_Flythrough_VFXController auth = GetComponentInChildren<VFX.Authority_Flythrough_VFXController>();
            if (auth != null)
            {
                auth.Player = gameObject;
            }

            base.SetUpCamera();

            if (cameraController == null)
            {
                cameraController = GetComponent<CameraController>();
            }

            // The camera object is activated for the master client or the owning instance; other
            // clients leave it as it was.
            if (PhotonNetwork.IsMasterClient || (IsMine))
            {
                if (MyCamera != null)
                {
                    MyCamera.SetActive(true);
                }
            }

            var spacePlatformCameraController = cameraController.GetComponent<SpacePlatformCameraController>();

            // The platform camera gets the platform from the menu canvas and is reset, then
            // disabled below in every case.
            if (chadtuated)
            {
                var platform = Menu.MenuCanvas.I.GetChadPlatform();

                spacePlatformCameraController.platform = platform;

                spacePlatformCameraController.Reset();
            }

            spacePlatformCameraController.enabled = false;

            if (cameraController != null)
            {
                // The as-cast gives null if no FirstPersonView is registered. Its bound transform
                // is tied to the camera's volume container before camera 0 is bound.
                FirstPersonView firstPersonView =
                    cameraController.GetCameraView(typeof(Opsive.UltimateCharacterController.Camera.ViewTypes.FirstPersonView))
                        as FirstPersonView;

                firstPersonView.BoundTransform = MyCamera.VolContainer.transform;

                cameraController.BindCamera(0);
            }

            // Applied again after camera setup so the new camera also matches the current menu
            // state.
            OnMenuChanged(GameplayManager.gameplayManager.isUiOpen);

            attributeManager = GetComponent<AttributeManager>();

            if (attributeManager != null)
            {
                // Subscribes to the Oxygen attribute and calls the handler once with 0 so the HUD
                // reflects the current value immediately.
                OxygenDeposit = attributeManager.GetAttribute("Oxygen");

                OxygenDeposit.onValueUpdated += OnOxygenUpdate;

                OnOxygenUpdate(OxygenDeposit, 0f);
            }

            if (IsMine)
            {
                // Cryptic events are subscribed only on the owner. OnDestroy removes them on every
                // instance, which is a no-op where they were never added.
                CrypticCore.OnCrypticDestroyed += OnItemDeactivated;
                CrypticCore.OnCrypticsDestroyed += OnItemsDeactivated;
                CrypticCore.OnCrypticActivated += OnItemActivated;
            }

            // Every 0.05 seconds the flashlight capacity is moved toward the stat maximum at the
            // player charge rate. Each call creates a new repeat event and overwrites the stored
            // handle.
            batteryRechargeHandle = RepeatEventScheduler.Instance.AddRepeatEvent(() =>
                RubberBandUtils.I.RubberBand
                (
                    localStats.FlashlightCapacity,
                    (int)localStats.GetStat(CsStat.MaxFlashlightCapacity),
                    CgConstants.PLAYER_BATTERY_CHARGE_RATE,
                    PLAYER_BATTERY_RECHARGE_INTERVAL,
                    1,
                    -1
                ), PLAYER_BATTERY_RECHARGE_INTERVAL, PLAYER_BATTERY_RECHARGE_INTERVAL
            );
        }

        public IEnumerator DelayedSetUpCamera()
        {
            // Waits 0.2 seconds of scaled time before setting up the camera.
            yield return new WaitForSeconds(0.2f);
            SetUpCamera();
        }

        [PunRPC]
        public void NotifyChargeThrowStateChange(bool isCharging)
        {
            HUD.I?.chargedThrowGauge.SetActive(isCharging);
        }

        public override void SetInSpace(bool isInSpace)
        {
            // Captured before the base call changes IsInSpace, so the change check below compares
            // old with new.
            bool wasInSpace = this.IsInSpace;

            base.SetInSpace(isInSpace);

            // Wind volumes, jetpack, post-processing and Photon zone are updated for every
            // instance, before the ownership check.
            VFX_SurfaceWindVolume.ResetAllVolumes();

            JetpackEffect.I.SetInSpace(isInSpace);

            if (PostProcessHandler.I != null)
            {
                PostProcessHandler.I.SetInSpace(PostProcessHandler.SPACE_FX.Player, isInSpace);
            }

            OurPhotonZoneHandler.SetIsInZone(PhotonZoneLocation.PLAYERSHIP, isInSpace);

            // The HUD and music changes below need all of these: the owning instance, not in
            // limbo, the main reality, a real change of state, and the captain role.
            if (!IsMine)
            {
                return;
            }

            if (SceneManager.I.IsInLimbo)
            {
                return;
            }

            if (!RealityManager.RealityMountain.IsMain)
            {
                return;
            }

            if (wasInSpace == isInSpace)
            {
                return;
            }

            if (!CaptainHand.I.IsCaptain)
            {
                return;
            }

            // Entering space hides the gravity indicator. Leaving space shows a heavy- or
            // low-gravity alert, chosen by whether the player data is weighed.
            if (isInSpace)
            {
                PlatformManager.Music.Setup?.Taco();

                if (HUD.I != null)
                {
                    HUD.I.hudGravityStatus.visible = false;
                }
            }
            else
            {
                if (HUD.I != null)
                {
                    // weight requires its own event call
                    if (gamedata.playerData.IsWeighed)
                    {
                        HUD.I.hudGravityStatus.ShowRedAlert("ui_heavy_gravity", true, "", true);
                    }
                    else
                    {
                        HUD.I.hudGravityStatus.ShowRedAlert("ui_low_gravity", true, "", true);
                    }
                }
            }

            PlatformManager.Music.Setup?.Taco();
        }

        public void SetTags(CsTag[] tags)
        {
            // Only the owning view stores tags.
            if (!photonView.IsMine)
            {
                return;
            }

            // Each tag's text is echoed to the debug chat before saving.
            foreach (var csTag in tags)
            {
                DebugChat.AddText("Tag: " + csTag.tagText);
            }

            // A fresh list copy replaces any previously stored tags.
            gamedata.playerData.Tags = tags.ToList();
        }
    }
}
