/*
 * Handles the helm seat: it turns mouse and controller input into engine translation and rotation,
 * rotates the external camera, tracks whether a player is piloting or locked out of steering, and
 * keeps the void jump lever's pullability in step with power. Update checks the cruise controller
 * each frame, and when cruise ends it zeroes steering and stops piloting. Cruise status arrives
 * through CruiseStatusChannel, and piloting changes are broadcast to clients through the
 * multiplayer session. HandleAnalytics turns the recorded movement events into a ship analytics
 * event and a journey event, then clears the record.
 */
using System;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship;
using SYSALIN.Ship.Status;
using SYSALIN.Space;
using Gameplay.Ship;
using Gameplay.Ship.VoidJump;
using Gameplay.Utilities;
using Gameplay.Helm;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using Gameplay.Carryables;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.InputSystem;
using DG.Tweening;


namespace SYSALIN.Ship.Modules
{
    public partial class Helm : CellModule, IAbilityActivator
    {

        #region Constants

        public const float CONTROLLER_TRIGGER_DISABLE_THRESHOLD = 0.05f;
        public const float CONTROLLER_TRIGGER_ENABLED_THRESHOLD = 0.25f;

        #endregion // Constants

        #region Fields

        [SerializeField]
        public CruiseControlModule cruiseModeModule;

        [SerializeField]
        public ChairBase _chair;

        [SerializeField]
        public Lever voidJumpLever;

        public ShipEngine Engine;

        public ShipExternalCamera ExternalCamera;

        public SYSALIN.Ship.Shield.ShieldSystem ShieldSystem;

        /// <summary>
        /// Taken from VoidJumpSystem.LocalInstance in Start.
        /// </summary>
        public VoidJumpSystem _voidJumpSystem;

        /// <summary>
        /// Set by SetSteeringLock; while it is true, RequestRegainManualControl releases the lock
        /// and stops piloting.
        /// </summary>
        public bool _pilotingLocked;

        /// <summary>
        /// Time.time at the last real change of IsPiloting, stamped in SetIsPiloting.
        /// </summary>
        public float _sitAtHelmTimeBegin;

        /// <summary>
        /// Sum of the engine's booster activation and deactivation counts, captured when cruise
        /// stays on after CruiseModeToggled.
        /// </summary>
        public int _totalThrusterBoosterUsedAtStart;

        /// <summary>
        /// Last cruise state Update saw, so Update reacts only to transitions and not on every
        /// frame.
        /// </summary>
        public bool _cruiseControlActive;

        public bool _cruiseControlOverrulingReady;

        /// <summary>
        /// Raw mouse or controller delta written per axis by SetMouseDeltaX and SetMouseDeltaY and
        /// read by RotateExternalCameraController; ZeroOutSteering resets it.
        /// </summary>
        public Vector2 _controllerDelta;

        /// <summary>
        /// Handed to the cruise module when cruise is reported while the live translation input is
        /// near zero.
        /// </summary>
        public Vector3 _lastTranslationInput;

        public ModifiableFloat TargetLockDamage;

        public ModifiableInt TargetLockCount;

        public ModifiableFloat ScanRange;

        public ModifiableInt ScanSpeedIncreased;

        #endregion // Fields

        #region Properties

        public bool IsPiloting { get; set; }

        #endregion // Properties

        #region IAbilityActivator Interface

        public bool _lockOnAbilityActive;

        /// <summary>
        /// Builds a new array on every read, holding only the TacticalLock type.
        /// </summary>
        public Type[] ActivatedAbilityTypes
        {
            get

            {
                return new[] { typeof(Gameplay.TacticalTargeting.TacticalLock) };
            }
        }

        /// <summary>
        /// Always an empty array: the helm activates no character states.
        /// </summary>
        public string[] ActivatedCharacterStates
        {
            get { return new string[0]; }
        }

        #endregion // IAbilityActivator Interface

        public ChairBase Chair => _chair;
        public Lever VoidJumpLever => voidJumpLever;

        public override void Awake()
        {
            base.Awake();
        }

        #region MonoBehaviour Implementation

        public override void Start()
        {
            base.Start();

            _voidJumpSystem = VoidJumpSystem.LocalInstance;
            // The lever state is applied from the current power before cruise status is published.
            PowerStateChange(Enabled);

            CruiseAutopilotStatus status = CruiseAutopilotStatus.Manual;
            if (cruiseModeModule.CruisingModeController.CruisingModeEnabled)
            {
                status = CruiseAutopilotStatus.Cruise;
            }

            // Publishes Cruise or INACTIVE from the controller's current flag; if
            // CruiseStatusChannel is null, nothing is published or subscribed.
            CruiseStatusChannel?.Publish(Ship, status == CruiseAutopilotStatus.Cruise ? CruisingModeStatus.Cruise : CruisingModeStatus.INACTIVE);
            CruiseStatusChannel?.Subscribe(OnCruiseControlStatusChanged);
        }

        public void Update()
        {
            bool cruiseControlEnabled = cruiseModeModule.CruisingModeController.CruisingModeEnabled;

            // Acts only on a change: entering cruise marks overruling as ready, and leaving cruise
            // clears it, zeroes engine input, stops piloting and broadcasts the change.
            if (_cruiseControlActive != cruiseControlEnabled)
            {
                _cruiseControlActive = cruiseControlEnabled;
                if (_cruiseControlActive)
                {
                    _cruiseControlOverrulingReady = true;
                }
                else
                {
                    _cruiseControlOverrulingReady = false;
                    ZeroOutSteering();
                }
            }
        }

        public void RotateExternalCameraController()
        {
            // Scales the raw delta by 100, passes each component through RemovePseudoZeroValue
            // with 0.1, and rotates only if the result is not zero.
            Vector2 rotationInput = _controllerDelta * 100;

            rotationInput.x = MathUtilities.RemovePseudoZeroValue(rotationInput.x, 0.1f);
            rotationInput.y = MathUtilities.RemovePseudoZeroValue(rotationInput.y, 0.1f);

            if (rotationInput != Vector2.zero)
            {
                // Pitch is applied before yaw, and both are about the camera's local axes because
                // each multiplies localRotation from the right; for example, y of 2 at speed 1.5
                // turns 3 degrees about local left.
                ExternalCamera.transform.localRotation *=
                    Quaternion.AngleAxis(rotationInput.y * SettingsManager.Settings.ExternalCameraSpeed, Vector3.left);
                ExternalCamera.transform.localRotation *=
                    Quaternion.AngleAxis(rotationInput.x * SettingsManager.Settings.ExternalCameraSpeed, Vector3.up);
            }
        }

        /// <summary>
        /// Same rotation as the controller path, but it uses the given delta as it is, with no
        /// scaling or near-zero filtering; for example, delta (2, 0) at speed 1.5 yaws 3 degrees
        /// about local up.
        /// </summary>
        public void RotateExternalCamera(Vector2 delta)
        {
            ExternalCamera.transform.localRotation *=
                Quaternion.AngleAxis(delta.y * SettingsManager.Settings.ExternalCameraSpeed, Vector3.left);
            ExternalCamera.transform.localRotation *=
                Quaternion.AngleAxis(delta.x * SettingsManager.Settings.ExternalCameraSpeed, Vector3.up);
        }

        public override void OnEnable()
        {
            base.OnEnable();
        }


        public override void OnDisable()
        {
            base.OnDisable();
        }

        /// <summary>
        /// Any thruster activation ends piloting, with no broadcast.
        /// </summary>
        public void ThrustersActivated()
        {
            if (IsPiloting)
            {
                IsPiloting = false;
            }
        }


        /// <summary>
        /// If cruise is switched on while translation input is not zero, the controller is turned
        /// straight back off. If cruise stays on, the current booster usage total is stored as a
        /// baseline.
        /// </summary>
        public void CruiseModeToggled(bool toggleValue)
        {
            if (toggleValue && Mathf.Approximately(Engine.TranslationInput.magnitude, 0) == false)
            {
                cruiseModeModule.CruisingModeController.CruisingModeEnabled = false;
            }

            if (cruiseModeModule.CruisingModeController.CruisingModeEnabled)
            {
                _totalThrusterBoosterUsedAtStart =
                    Engine.timesThrusterBoosterActivated + Engine.timesThrusterBoosterDeactivated;
            }
        }

        /// <summary>
        /// Power restores the lever's default pullability; losing power forces it unpullable.
        /// </summary>
        public void PowerStateChange(bool isPowered)
        {
            if (isPowered)
            {
                voidJumpLever.SetDefaultCanPullState(true);
            }
            else
            {
                voidJumpLever.SetCanPullState(false);
            }
        }

        /// <summary>
        /// When cruise is reported and the current translation magnitude passes IsWithinRange with
        /// 0.1, the cruise module takes speed and direction from the last stored translation input.
        /// </summary>
        public void OnCruiseControlStatusChanged(PlayerControlledShip playerShip,
            CruisingModeStatus cruiseControlStatus)
        {
            if (cruiseControlStatus is CruisingModeStatus.Cruise &&
                MathUtilities.IsWithinRange(Engine.TranslationInput.magnitude, 0.1f))
            {
                cruiseModeModule.ExtractSpeedAndDirectionFromInput(_lastTranslationInput);
            }
        }

        /// <summary>
        /// Locking confines the cursor to the window, and unlocking locks it to the centre. Either
        /// way piloting stops, without the broadcast that SetIsPiloting would send.
        /// </summary>
        public void SetSteeringLock(bool isLocked)
        {
            if (isLocked)
            {
                Cursor.lockState = CursorLockMode.Confined;
            }
            else
            {
                Cursor.lockState = CursorLockMode.Locked;
            }

            _pilotingLocked = isLocked;
            IsPiloting = false;
        }

        /// <summary>
        /// Only a real change stamps the start time and broadcasts. The cursor lock and the input
        /// page are applied on every call, so passing the current value re-applies them.
        /// </summary>
        public void SetIsPiloting(bool piloting)
        {
            if (IsPiloting != piloting)
            {
                IsPiloting = piloting;
                _sitAtHelmTimeBegin = Time.time;

                MultiplayerGameSession.Instance.BroadcastEventToClients(GameEventType.PlayerHelmCockpitControlsChange,
                    String.Empty);
            }

            if (IsPiloting == false)
            {
                ScreenGridPageManager.UpdateCursorLockSate();
                ScreenGridPageManager.LocalScreenInstance.UnlockMouseCursor();
                ScreenGridPageManager.LocalScreenInstance.InputPageActive = false;
            }
            else
            {
                ScreenGridPageManager.LocalScreenInstance.InputPageActive = true;
            }
        }

        /// <summary>
        /// Clears engine translation, rotation and the controller delta, and always broadcasts,
        /// even when piloting was already off.
        /// </summary>
        public void ZeroOutSteering()
        {
            IsPiloting = false;

            Engine.TranslationInput = Vector3.zero;
            Engine.RotationInput = Vector2.zero;

            MultiplayerGameSession.Instance.BroadcastEventToClients(GameEventType.PlayerHelmCockpitControlsChange,
                String.Empty);

            _controllerDelta = Vector2.zero;
        }

        public void SetTranslationInput(Vector3 translationInput)
        {
            Engine.TranslationInput = translationInput;
        }

        public void SetRotationInput(float value)
        {
            // Only the x component carries rotation; y is always 0.
            Engine.RotationInput = new Vector2(value, 0f);
        }

        /// <summary>
        /// Each axis is stored as the input action reports it, and the value stays until the next
        /// callback or ZeroOutSteering.
        /// </summary>
        public void SetMouseDeltaX(InputAction.CallbackContext obj)
        {
            float delta = obj.ReadValue<float>();
            _controllerDelta.x = delta;
        }

        public void SetMouseDeltaY(InputAction.CallbackContext obj)
        {
            float delta = obj.ReadValue<float>();
            _controllerDelta.y = delta;
        }

        /// <summary>
        /// Does nothing unless steering is locked.
        /// </summary>
        public void RequestRegainManualControl()
        {
            if (_pilotingLocked)
            {
                SetSteeringLock(false);
                SetIsPiloting(false);
            }
        }

        public bool RotateTowardsPerFrame(Vector3 pos)
        {
            return Engine.RotateTowardsPerFrame(pos);
        }
        
        public void SlowStop()
        {
            Engine.SlowStop();
        }

        /// <summary>
        /// Sends the ship event first, then adds a fresh player event to the movement record so
        /// that the journey below includes the current position.
        /// </summary>
        public void HandleAnalytics()
        {
            ShipAnalyticsEvent analyticEvents = ConstructAnalyticEventFromStored(
                Photon.Pun.PhotonNetwork.LocalPlayer.ActorNumber);
            // Subzone starts as Unknown; Habzone becomes Unknown only when the player's segment or
            // its hab zone target is missing, and otherwise both come from the segment.
            analyticEvents.Current_Subzone = "Unknown";
            Segment playerSegment = PlayerAnalyticsController.BuildPlayerAnalyticEvent().Segment;
            if (playerSegment != null && playerSegment.HabZoneRef.IsNotNullRef() &&
                playerSegment.HabZoneRef.Target != null)
            {
                analyticEvents.Current_Habzone = playerSegment.HabZoneRef.Target.Zone_Name;
                analyticEvents.Current_Subzone = playerSegment.Subzone;
            }
            else
            {
                analyticEvents.Current_Habzone = "Unknown";
            }

            PlayerAnalyticsEvent playerAnalyticsEvent = PlayerAnalyticsController.BuildPlayerAnalyticEvent();
            PlayerMovementAnalyticsController.AnalyticsEvents.Add(playerAnalyticsEvent);
            analyticEvents.SendEvent();

            CellJourneyAnalyticEvent cellJourney = new CellJourneyAnalyticEvent();
            cellJourney.Cell_Name = Ship != null ? Ship.shipName : name;
            // Walks the record in order. Each event with a non-zero position joins the journey,
            // and the last jump-leave or autopilot-end event seen sets the jump type. The first
            // event at the zero vector ends the walk, and the event just before it becomes the
            // destination.
            for (int i = 0; i < PlayerMovementAnalyticsController.AnalyticsEvents.Count; i++)
            {
                if (PlayerMovementAnalyticsController.AnalyticsEvents[i].Position != (Vector3.zero))
                {
                    cellJourney.Cell_Journey_Arr.Add((PlayerMovementAnalyticsController.AnalyticsEvents[i]));

                    if (PlayerMovementAnalyticsController.AnalyticsEvents[i].AnalyticEventName ==
                        AnalyticEventName.Void_Jump_Leave)
                    {
                        cellJourney.Cell_Jump_Type = CellJourneyAnalyticEvent.Jump_Type.Void_Jump;
                    }
                    else if (PlayerMovementAnalyticsController.AnalyticsEvents[i].AnalyticEventName ==
                             AnalyticEventName.Impulse_Jump_Leave)
                    {
                        cellJourney.Cell_Jump_Type = CellJourneyAnalyticEvent.Jump_Type.Impulse_Jump;
                    }
                    else if (PlayerMovementAnalyticsController.AnalyticsEvents[i].AnalyticEventName ==
                             AnalyticEventName.Autopilot_End)
                    {
                        cellJourney.Cell_Jump_Type = CellJourneyAnalyticEvent.Jump_Type.Autopilot;
                    }
                }
                else
                {
                    cellJourney.Cell_Dest_Pos = PlayerMovementAnalyticsController.AnalyticsEvents[i - 1].Position;
                    cellJourney.Cell_Dest_Segment = PlayerMovementAnalyticsController.AnalyticsEvents[i - 1].Segment;
                    cellJourney.Cell_Dest_Subzone = PlayerMovementAnalyticsController.AnalyticsEvents[i - 1].Subzone;
                    cellJourney.Cell_Dest_Habzone = PlayerMovementAnalyticsController.AnalyticsEvents[i - 1].Habzone;
                    break;
                }
            }

            // Source fields come from the first recorded event; the ship faction, ID and owner are
            // copied from the ship event built above.
            cellJourney.Cell_Src_Segment = PlayerMovementAnalyticsController.AnalyticsEvents[0].Segment;
            cellJourney.Cell_Src_Subzone = PlayerMovementAnalyticsController.AnalyticsEvents[0].Subzone;
            cellJourney.Cell_Src_Habzone = PlayerMovementAnalyticsController.AnalyticsEvents[0].Habzone;
            cellJourney.Cell_Map_Name = MultiplayerGameSession.Instance.currentMapState.Map_Name;
            cellJourney.Cell_Map_Seed = MultiplayerGameSession.Instance.currentMapState.Map_Seed;
            cellJourney.Cell_Src_Pos = PlayerMovementAnalyticsController.AnalyticsEvents[0].Position;
            cellJourney.Ship_Faction = analyticEvents.Ship_Faction;
            cellJourney.Ship_ID = analyticEvents.Ship_ID;
            cellJourney.Ship_Owner = analyticEvents.Ship_Owner;
            cellJourney.SendEvent();

            // Resets the record and its flags so that the next journey starts empty.
            PlayerMovementAnalyticsController.FakeAutopilotSave = false;
            PlayerMovementAnalyticsController.FinalBounceBack = Vector3.zero;
            PlayerMovementAnalyticsController.AnalyticsEvents.Clear();
        }
        #endregion // MonoBehaviour Implementation
    }
}
