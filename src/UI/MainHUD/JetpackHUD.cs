/*
 * Drives the jetpack HUD element. After Start's wait for the player references, OnEnable
 * subscribes to jetpack usability, rotation, interaction-mode, oxygen, irradiation, gravity, dash
 * and deserter events. Most handlers end in GetPlayerLocationState, which picks a HUDState and, as
 * side effects, sets the warning text and movement-feedback visibility; SetHUDState then pushes
 * the state to _jetpackVe. Update runs every frame to advance the dash timer, discharge sidethrust
 * and compute the tilt value MultiplierN that GetPlayerLocationState later buckets.
 * _visualTreeReady gates OnEnable and Update so that nothing reads ReferenceHolder before the wait
 * finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Utils;
using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Ship.Object;
using Client.Player.Interactions;
using DG.Tweening;
using Gameplay.Helm;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Networking.Character;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.UIElements;
using FpsCharacterController = Client.Player.Interactions.FpsCharacterController;

namespace UI.MainHUD
{
    public partial class JetpackHUD : HUDElement
    {
        /// <summary>
        /// GetPlayerLocationState compares this with the pawn's RelativeOxygen. Below it (0.25 by
        /// default), the HUD is Locked with the low-oxygen warning.
        /// </summary>
        [SerializeField] public float ShowJetpackHPPercent = 0.25f;
        [SerializeField] public float blinkSpeed = 0.5f;
        [SerializeField] public float showDirectionDelay = 5;
        [SerializeField] public float showDirectionInterval = 5;

        /// <summary>
        /// OnInteractionModeChanged shows the HUD only when the mode has none of these flags and
        /// all of requiredModes.
        /// </summary>
        [SerializeField, EnumFlags]
        public InteractionMode disabledModes;
        
        [SerializeField, EnumFlags]
        public InteractionMode requiredModes;

        [SerializeField] public VisualTreeAsset jetpackHUDPrefab;
        [SerializeField] public VisualTreeAsset lockMarkerPrefab;

        public JetpackVE _jetpackVe;

        public FlyJetpack _jetpackAbility;
        /// <summary>
        /// Stays false until Start's wait for the player references finishes; OnEnable and Update
        /// return early while it is false.
        /// </summary>
        public bool _visualTreeReady;

        /// <summary>
        /// A dash runs while _jetpackDashTimer is below _jetpackDashDuration. OnJetpackDash resets
        /// the timer to 0, and Update counts it up, discharging sidethrust and hiding horizontal
        /// feedback in the meantime.
        /// </summary>
        public float _jetpackDashTimer = 0;
        public float _jetpackDashDuration = 1f;

        /// <summary>
        /// Holds the last value from the gravity zone event. False means zero gravity, which
        /// changes most branches of GetPlayerLocationState.
        /// </summary>
        public bool _hasGravity;

        /// <summary>
        /// Keyed by the transform's hash code, so MakeLockMarker creates at most one marker per
        /// transform.
        /// </summary>
        public readonly Dictionary<int, UI.ObjectMarker.SimpleMarkerVE> _lockMarkers = new();
        public readonly AutoUnsubscribeCollection _listeners = new();
        /// <summary>
        /// Non-null once the reticule animation has started, which keeps OnInteractionModeChanged
        /// from starting a second copy.
        /// </summary>
        public Coroutine _animationLineCoroutine;
        public Coroutine _animationWarningsCoroutine;

        public IEnumerator Start()
        {
            // Every handler below reads ReferenceHolder, so nothing is subscribed until the player
            // character and its event handler exist.
            yield return new WaitUntil(() =>
                ReferenceHolder.Instance.playerCharacterBase != null &&
                ReferenceHolder.Instance.playerEventHandler != null);
            _visualTreeReady = true;
            // Earlier OnEnable calls returned early, so it is called here to make the
            // subscriptions.
            OnEnable();

            FpsCharacterController.Instance.PrimaryItemMode.Subscribe(_listeners, mode =>
                OnInteractionModeChanged(FpsCharacterController.Instance.PrimaryItemMode.Value));
            OnInteractionModeChanged(FpsCharacterController.Instance.PrimaryItemMode.Value);
        }

        public override void OnEnable()
        {
            if (!_visualTreeReady)
            {
                return;
            }

            // This subscription goes into _listeners; the other registrations below are removed
            // one by one in OnDisable.
            ReferenceHolder.Instance.spaceShuttleController.JetpackUsable.Subscribe(_listeners, (usable, _) =>
            {
                Activate(usable);
            });
            ReferenceHolder.Instance.playerEventHandler.RegisterEvent<float>("OnJetpackRotation", SetMovementFeedback);
            ReferenceHolder.Instance.interactionModeManager.InteractionModeChanged +=
                OnInteractionModeChanged;
            ReferenceHolder.Instance.fpsLifeformPawn.eventLifeFormOxygenDepositChanged +=
                OnLifeFormOxygenDepositChanged;
            ReferenceHolder.Instance.fpsLifeformPawn.eventLifeFormIrradiationChanged +=
                OnLifeFormIrradiationChanged;
            ReferenceHolder.Instance.gravity.eventGravityZoneChanged += OnGravityZoneChanged;
            ReferenceHolder.Instance.spaceShuttleController.JetpackDash.onValueChanged += OnJetpackDash;
            ReferenceHolder.Instance.playerEventHandler.RegisterEvent<bool>(NetworkEventsAndConstants.EVENT_LOCAL_PLAYER_WARNED_AS_DESERTER, OnLocalPlayerWarnedAsDeserter);
        }
        
        public void OnGravityZoneChanged(bool hasGravity)
        {
            _hasGravity = hasGravity;
        }

        public override void OnDisable()
        {
            ReferenceHolder.Instance.playerEventHandler.UnregisterEvent<float>("OnJetpackRotation", SetMovementFeedback);
            ReferenceHolder.Instance.interactionModeManager.InteractionModeChanged -=
                OnInteractionModeChanged;
            ReferenceHolder.Instance.fpsLifeformPawn.eventLifeFormOxygenDepositChanged -=
                OnLifeFormOxygenDepositChanged;
            ReferenceHolder.Instance.fpsLifeformPawn.eventLifeFormIrradiationChanged -=
                OnLifeFormIrradiationChanged;
            ReferenceHolder.Instance.gravity.eventGravityZoneChanged -= OnGravityZoneChanged;
            // The shuttle controller may already be destroyed when the HUD is disabled. Unity's
            // bool conversion is false in that case, so the dash handler is removed only while the
            // controller still exists.
            if (ReferenceHolder.Instance.spaceShuttleController)
            {
                ReferenceHolder.Instance.spaceShuttleController.JetpackDash.onValueChanged -= OnJetpackDash;
            }
            ReferenceHolder.Instance.playerEventHandler.UnregisterEvent<bool>(NetworkEventsAndConstants.EVENT_LOCAL_PLAYER_WARNED_AS_DESERTER, OnLocalPlayerWarnedAsDeserter);
        }

        public void UpdateHUDVisibility()
        {
            // A pawn without local authority gets OutSide here; only the local player's state is
            // computed from location.
            if (!ReferenceHolder.Instance.fpsLifeformPawn.IsLocalAuthority)
            {
                SetHUDState(HUDState.OutSide);
            }
            else
            {
                SetHUDState(GetPlayerLocationState());
            }
        }

        public void Update()
        {
            if (!_visualTreeReady)
            {
                return;
            }

            if (_jetpackDashTimer < _jetpackDashDuration)
            {
                _jetpackDashTimer += Time.deltaTime;
                // Discharges 1/duration per second, about 1 over a whole dash. For example, with
                // duration 0.5 and a 0.02 s frame, that is 0.04 per frame for 25 frames.
                _jetpackAbility.DischargeSidethrust(1 / _jetpackDashDuration * Time.deltaTime);
            }

            if (_jetpackAbility.IsActive)
            {
                // Updated only while the ability is active. It is the tilt of the character's up
                // vector from the direction opposite gravity, mapped from 0–180° to 0–1. A 90°
                // tilt gives 0.5, and the HUD then rotates by 0.5·360 = 180°.
                _jetpackAbility.MultiplierN =
                    Mathf.Clamp(Vector3.Angle(_jetpackAbility.CharacterLocomotion.Up, -Physics.gravity.normalized),
                        0, 180) / 180f;
                var angle = _jetpackAbility.MultiplierN * 360;
                _jetpackVe.SetHUDRotation(angle);
            }

            // Horizontal feedback shows when raw movement y is positive in Upside or negative in
            // Downside, and only while no dash is running.
            _jetpackVe.SetHorizontalFeedbackVisibility(
                ((_jetpackAbility.CharacterInput.RawMovement.y > 0 && _jetpackVe.HUDState.Value == HUDState.Upside) ||
                 (_jetpackAbility.CharacterInput.RawMovement.y < 0 && _jetpackVe.HUDState.Value == HUDState.Downside)) &&
                _jetpackDashTimer >= _jetpackDashDuration);
        }

        public void Activate(bool active)
        {
            _jetpackVe.EnableInClassList(JetpackVE.HIDDEN, !active);
        }

        public void SetHUDState(HUDState state)
        {
            // The JetpackOutsideShip class is cleared on every state change, before the new state
            // is applied.
            _jetpackVe.EnableInClassList(JetpackVE.JetpackOutsideShip, false);
            _jetpackVe.SetHUDState(state);
        }

        public void SetHUDWarning(JetpackWarnings warning, bool active)
        {
            // Turning a warning off only hides it. The text is kept and the warning argument is
            // not read, which is why callers pass default.
            _jetpackVe.warning.EnableInClassList(JetpackVE.JETPACK_WARNING_HIDDEN, !active);

            if (!active)
            {
                return;
            }

            switch (warning)
            {
                case JetpackWarnings.SpaceLocation:
                    _jetpackVe.warning.text.text = Localization.GetStringFromComponent(controllables,
                        _context.LocalizedStrings.strings.jetpackLocationWarning);
                    break;
                case JetpackWarnings.SpaceEad:
                    _jetpackVe.warning.text.text = Localization.GetStringFromComponent(controllables,
                        _context.LocalizedStrings.strings.jetpackEadWarning);
                    break;
                case JetpackWarnings.PlayerEad:
                    _jetpackVe.warning.text.text = Localization.GetStringFromComponent(controllables,
                        _context.LocalizedStrings.strings.jetpackPlayerEadWarning);
                    break;
                case JetpackWarnings.CantFly:
                    _jetpackVe.warning.text.text = Localization.GetStringFromComponent(controllables,
                        _context.LocalizedStrings.strings.jetpackCantFlyWarning);
                    break;
                case JetpackWarnings.LowPlayerOxygen:
                    _jetpackVe.warning.text.text = Localization.GetStringFromComponent(controllables,
                        _context.LocalizedStrings.strings.jetpackLowOxygenWarning);
                    break;
                case JetpackWarnings.TargetLocked:
                    _jetpackVe.warning.text.text = Localization.GetStringFromComponent(controllables,
                        _context.LocalizedStrings.strings.jetpackTargetLockedWarning);
                    break;
                case JetpackWarnings.LocalPlayerWarnedAsDeserter:
                {
                    // The text depends on whether this GameObject has an ability list containing
                    // FlyJetpack; without one, the other deserter string is used.
                    if (TryGetComponent(out FpsCharacterAbilityList abilityList) && abilityList.HasAbility<FlyJetpack>())
                    {
                        _jetpackVe.warning.text.text = Localization.GetStringFromComponent(controllables, _context.LocalizedStrings.strings.warnedAsDeserterForPlyersWarning);
                    }
                    else
                    {
                        _jetpackVe.warning.text.text = Localization.GetStringFromComponent(controllables, _context.LocalizedStrings.strings.warnedAsDeserterForShuttlePilotWarning);
                    }

                    break;
                }
            }
        }

        public virtual void OnInteractionModeChanged(InteractionMode mode)
        {
            // Every requiredModes flag must be set and no disabledModes flag may be. Example with
            // requiredModes A and disabledModes B: mode A|C passes, while A|B and C fail.
            if ((mode & requiredModes) == requiredModes && (mode & disabledModes) == 0)
            {
                // Before the HUD is initialised, the location state is computed and applied here
                // directly; afterwards, UpdateHUDVisibility does the same work with its authority
                // check.
                if (!_jetpackVe.HUDInitialized)
                {
                    HUDState state = GetPlayerLocationState();
                    SetHUDState(state);

                    if (!ReferenceHolder.Instance.fpsLifeformPawn.IsLocalAuthority)
                    {
                        SetHUDState(HUDState.OutSide);
                    }
                    else
                    {
                        SetHUDState(state);
                    }
                }
                else
                {
                    UpdateHUDVisibility();
                }

                if (_animationLineCoroutine == null)
                {
                    _animationLineCoroutine = StartCoroutine(TurnOnTargetReticule());
                }
            }
            else
            {
                // Leaving the allowed modes stops marker drawing and both coroutines. Their
                // handles are set to null so the next entry can start the reticule again.
                ObjectMarkerManager.Instance.StopDraw();
                if (_animationLineCoroutine != null)
                    StopCoroutine(_animationLineCoroutine);
                _animationLineCoroutine = null;

                if (_animationWarningsCoroutine != null)
                    StopCoroutine(_animationWarningsCoroutine);
                _animationWarningsCoroutine = null;
            }
        }

        public void OnLifeFormOxygenDepositChanged(ILifeform lifeform, float oxygenDeposit)
        {
            // The event arguments are not read; any oxygen change on the local player recomputes
            // the whole location state.
            if (ReferenceHolder.Instance.fpsLifeformPawn.IsLocalAuthority)
            {
                SetHUDState(GetPlayerLocationState());
            }
        }

        public void OnObjectLeftSpace(IEnvironmentalObject obj)
        {
            // Only Player objects cause a recompute, and only for the local authority.
            if (ReferenceHolder.Instance.fpsLifeformPawn.IsLocalAuthority && obj is Player)
                UpdateHUDVisibility();
        }

        public void OnObjectEnteredSpace(IEnvironmentalObject obj)
        {
            if (ReferenceHolder.Instance.fpsLifeformPawn.IsLocalAuthority && obj is Player)
                UpdateHUDVisibility();
        }

        public void OnSpaceObjectDestroyed(IOrbitObject orbitObject, GameSessionSector sector)
        {
            // Only spacecraft destruction triggers a recompute; other orbit objects are ignored.
            if (orbitObject is SYSALIN.Space.SpaceObjects.ISpaceCraft)
            {
                TryResetHUDState();
            }
        }
        public void OnTurretTargetingEVA(Turret turret, Player player)
        {
            TryResetHUDState();
        }

        public void OnDroneTargetingPlayer(IDrone drone, Player player)
        {
            TryResetHUDState();
        }

        public void MakeLockMarker(Transform transform)
        {
            // A second call for the same transform does nothing.
            if (_lockMarkers.TryGetValue(transform.GetHashCode(), out UI.ObjectMarker.SimpleMarkerVE _))
            {
                return;
            }

            var verySimpleMarker = new UI.ObjectMarker.SimpleMarkerVE(transform, lockMarkerPrefab);
            _lockMarkers.Add(transform.GetHashCode(), verySimpleMarker);
        }

        public void OnLocalPlayerWarnedAsDeserter(bool active)
        {
            if (active)
            {
                SetHUDWarning(JetpackWarnings.LocalPlayerWarnedAsDeserter, true);
            }
            else
            {
                // Clearing the flag recomputes the state, which replaces or hides the deserter
                // warning unless the result is Locked.
                TryResetHUDState();
            }
        }

        public void OnJetpackDash(float duration)
        {
            // A dash event during a running dash is ignored, and a non-positive duration keeps the
            // previous one. Example: duration 0.8 resets the timer to 0, and Update then runs a
            // 0.8 s dash.
            if (_jetpackDashTimer >= _jetpackDashDuration)
            {
                _jetpackDashDuration = duration > 0 ? duration : _jetpackDashDuration;
                _jetpackDashTimer = 0;
            }
        }

        public void JetpackDashMalfunction(bool state)
        {
            ReferenceHolder.Instance.spaceShuttleController.JetpackDash.Set(float.MaxValue);

            if (_jetpackDashTimer < _jetpackDashDuration && state)
            {
                // Shortens a running dash so the time left becomes half the square of the
                // remaining fraction, times the duration. Example: timer 0.2 of 1 gives inner 0.8
                // and a new timer of 1 − 0.64·0.5 = 0.68, leaving 0.32 s instead of 0.8 s.
                float inner = Mathf.Clamp01(1 - _jetpackDashTimer / _jetpackDashDuration);
                _jetpackDashTimer = _jetpackDashDuration - inner * inner * _jetpackDashDuration * 0.5f;
            }
        }

        public void OnLifeFormIrradiationChanged(ILifeform lifeform, float irradiation)
        {
            if (ReferenceHolder.Instance.fpsLifeformPawn.IsLocalAuthority)
            {
                SetHUDState(GetPlayerLocationState());
            }
        }

        public bool IsFlying(HUDState state)
        {
            // Upside and Downside count as flying, along with OutSide.
            return state == HUDState.OutSide || state == HUDState.Upside || state == HUDState.Downside;
        }

        public void OnThreatLifted()
        {
            // GetPlayerLocationState may set a warning itself; the warning is hidden afterwards
            // only when the result is not Locked.
            HUDState state = GetPlayerLocationState();
            if (state != HUDState.Locked)
            {
                SetHUDWarning(default, false);
            }
        }
        
        public void TryResetHUDState()
        {
            // The computed state is applied unless it is Locked. The warning and feedback changes
            // made by GetPlayerLocationState stay in effect either way.
            HUDState state = GetPlayerLocationState();
            if (state != HUDState.Locked)
            {
                SetHUDState(state);
            }
        }

        public IEnumerator TurnOnTargetReticule()
        {
            if (FpsManager.Instance.fpsMode)
            {
                // Draws 101 arcs, from 25 to 125, one per step. WaitForSeconds(0) yields between
                // steps, and the last arc passes 0.005 instead of 0.001 as its third argument.
                for (float a = 25f; a <= 125f; a++)
                {
                    ObjectMarkerManager.Instance.DrawCircleArc(a, 0f, (a == 125f) ? 0.005f : 0.001f,
                        new Color(0.8431373f, 0.5372549f, 0.07058824f), 0f, 0.002f);
                    yield return new WaitForSeconds(0f);
                }
            }
            else
            {
                ObjectMarkerManager.Instance.StopDraw();
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins, each setting its warning as a
        /// side effect: jetpack stuck, low oxygen, zero gravity with controls disallowed while
        /// hideMarkers holds, zero gravity with controls allowed, a planet marker above or below,
        /// plain zero gravity, and finally the tilt buckets.
        /// </summary>
        public HUDState GetPlayerLocationState()
        {
            // True only in FPS mode while the jetpack ability is active. It widens movement
            // feedback and gates the SpaceLocation lock.
            bool hideMarkers = FpsManager.Instance.fpsMode && _jetpackAbility.IsActive;
            var haveLowOxygen = ReferenceHolder.Instance.fpsLifeformPawn.RelativeOxygen < ShowJetpackHPPercent;
            // Set first, so the Locked returns below keep this visibility; later branches override
            // it.
            SetMovementFeedbackVisibility(_hasGravity || hideMarkers);
            if (ReferenceHolder.Instance.spaceShuttleController.JetpackIsStuck)
            {
                SetHUDWarning(JetpackWarnings.CantFly, true);
                return HUDState.Locked;
            }

            if (haveLowOxygen)
            {
                SetHUDWarning(JetpackWarnings.LowPlayerOxygen, true);
                return HUDState.Locked;
            }

            //если в невесомости и рядом нет корабля/станции/планеты
            if (!_hasGravity && ReferenceHolder.Instance.player.SpaceObjectKinematic.AreControlsAllowed == false &&
                hideMarkers)
            {
                SetHUDWarning(JetpackWarnings.SpaceLocation, true);
                return HUDState.Locked;
            }

            // Zero gravity with controls allowed reports OutSide with the TargetLocked warning,
            // before any marker is looked at. A null player fails the pattern and falls through.
            if (!_hasGravity && ReferenceHolder.Instance.player is { SpaceObjectKinematic: { AreControlsAllowed: true } })
            {
                SetHUDWarning(JetpackWarnings.TargetLocked, true);
                return HUDState.OutSide;
            }

            // Looks up the ship object's marker by its transform hash. When it is absent, marker
            // stays null and the planet checks are skipped.
            if (ObjectMarkerManager.Instance._markers.TryGetValue(ReferenceHolder.Instance.planetDataManager.shipObject.TransformObject.GetHashCode(), out var marker))
            {
                if (!marker.IsPlanet())
                {
                    ObjectMarkerVE shipMarker = ObjectMarkerManager.Instance._markers[
                        ReferenceHolder.Instance.planetDataManager.shipObject.TransformObject.GetHashCode()];
                    if (shipMarker.Get<ObjectMarkerPartVisibilityController>().Visibility !=
                        marker.currentVisibility)
                    {
                        marker = shipMarker;
                    }
                }
            }

            if (marker != null)
            {
                if (marker.IsPlanet())
                {
                    // Both vectors get the same rotation, and a rotation preserves dot products,
                    // so dis equals the local y of the VisualRenderer child. A positive value
                    // gives Upside, a negative one Downside, and exactly 0 falls through to the
                    // gravity checks.
                    float dis = Vector3.Dot(
                        ReferenceHolder.Instance.player.characterLocomotion.TargetRotation *
                        marker.transform.Find("VisualRenderer").localPosition,
                        ReferenceHolder.Instance.player.characterLocomotion.TargetRotation *
                        new Vector3(0, 1, 0));
                    if (dis > 0)
                    {
                        SetMovementFeedbackVisibility(hideMarkers || ReferenceHolder.Instance.player.SpaceObjectKinematic.AreControlsAllowed);
                        MakeLockMarker(marker.transform);
                        SetHUDWarning(JetpackWarnings.TargetLocked, true);
                        return HUDState.Upside;
                    }

                    bool markerBehindCamera = Vector3.Dot(
                        ReferenceHolder.Instance.player.characterLocomotion.TargetRotation *
                        marker.transform.Find("VisualRenderer").localPosition,
                        ReferenceHolder.Instance.player.characterLocomotion.TargetRotation *
                        new Vector3(0, 1, 0)) < 0;
                    if (markerBehindCamera)
                    {
                        SetMovementFeedbackVisibility(hideMarkers || ReferenceHolder.Instance.player.SpaceObjectKinematic.AreControlsAllowed);
                        MakeLockMarker(marker.transform);
                        SetHUDWarning(JetpackWarnings.TargetLocked, true);
                        return HUDState.Downside;
                    }
                }
            }

            //если в невесомости
            if (!_hasGravity)
            {
                // Plain zero gravity with no lock: both the warning and the movement feedback are
                // hidden.
                SetHUDWarning(default, false);
                SetMovementFeedbackVisibility(false);
                return HUDState.OutSide;
            }

            // With gravity, the warning is cleared and movement feedback shown before the tilt is
            // bucketed.
            SetHUDWarning(default, false);
            SetMovementFeedbackVisibility(true);

            // Смотрит из под ног
            if (_jetpackAbility.MultiplierN >= 0.625f)
                return HUDState.Downward;

            // With the check above, the buckets are: MultiplierN of at least 0.625 (tilt ≥ 112.5°)
            // gives Downward, 0.375 (67.5°) SemiDownward, 0.125 (22.5°) Horizontal, and anything
            // lower Upward. For example, a 90° tilt (0.5) gives SemiDownward.
            if (_jetpackAbility.MultiplierN >= 0.375f)
                return HUDState.SemiDownward;

            // Смотрит перед собой
            if (_jetpackAbility.MultiplierN >= 0.125f)
                return HUDState.Horizontal;

            // Смотрит из верх
            return HUDState.Upward;
        }

        public void SetMovementFeedbackVisibility(bool display)
        {
            // Horizontal feedback stays hidden while a dash runs, even when display is true;
            // vertical feedback follows display alone.
            _jetpackVe.SetHorizontalFeedbackVisibility(display && _jetpackDashTimer >= _jetpackDashDuration);
            _jetpackVe.SetVerticalFeedbackVisibility(display);
        }

        public void SetBlinkAnimation(bool state)
        {
            // The state argument is not read; every call forces the Locked HUD state.
            _jetpackVe.SetHUDState(HUDState.Locked);
        }
    }
}
