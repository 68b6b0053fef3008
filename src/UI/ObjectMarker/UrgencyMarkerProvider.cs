/*
 * Drives a single power-type urgency marker that guides the local player through restoring ship
 * power. It points at the homunculus, the ship core, the power button or the power breakers,
 * depending on flags updated by carry, socket, power and breaker events. CheckConditions tries the
 * four placement checks only while no marker is active, and a matching check moves the marker
 * through UpdateMarker and starts its blinking. The payload and power subscriptions exist only
 * while the local player is alive, and Init must find the marker before SubscribeToEvents runs.
 */
using System.Collections.Generic;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Client.Utils;
using SYSALIN.GameLoopStateMachine;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Hull;
using Client.Player.Interactions;
using Gameplay.Carryables;
using UI.Core;
using UnityEngine;

namespace UI.ObjectMarker
{
    public partial class UrgencyMarkerProvider : MonoBehaviour
    {
        public const string MARKER_SHRINK_TRANSITION = "marker-shrink-transition";
        public const string MARKER_BLINK = "blink";

        /// <summary>
        /// The icon and label shown when the marker points at the ship core; the next three fields
        /// cover the homunculus, the power button and the breakers.
        /// </summary>
        public ContextInfo MarkerOnShipCoreInfo;
        public ContextInfo MarkerOnHomunculusInfo;
        public ContextInfo MarkerOnPowerButtonInfo;
        public ContextInfo MarkerOnBreakersInfo;

        public CsObjectReference HomunculusRef;
        public CsObjectReference ShipCoreModuleRef;

        /// <summary>
        /// Delays added to Time.time when power comes on, before the breaker marker may appear; the
        /// post-shutdown delay is used after all breakers were last switched on.
        /// </summary>
        public float DisableBreakerMarkerDelayPreShutDown;
        public float DisableBreakerMarkerDelayPostShutdown;

        /// <summary>
        /// When non-zero, switching all breakers before the ship was ever powered hides the marker
        /// and holds it off for this many seconds.
        /// </summary>
        public float ForceActivateSystemTime;
        
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        /// <summary>
        /// Filled from registration events; the placement checks index it directly, so each source
        /// they need must be registered first.
        /// </summary>
        public readonly Dictionary<EUrgencyMarkerTargetSource, Transform> _markerTargets = new Dictionary<EUrgencyMarkerTargetSource, Transform>();
        public ObjectMarkerData _markerData;
        public MarkerVE _markerVe;
        public CarryableObject _homunculus = null;
        
        public bool _urgencySystemActive = false;
        public bool _homunculusIsInCore = false;
        public bool _shipPowered = false;
        public bool _shipPoweredOnce = false;
        public bool _homunculusLocalCarry = false;
        public bool _homunculusWasEjected = false;
        public bool _disableMarkerAfterDelay = false;
        public bool _lastBreakerStateChange = false;
        public bool _breakersWarningThrown = false;
        /// <summary>
        /// True while a placement is shown; CheckConditions tries placements only while this is
        /// false.
        /// </summary>
        public bool _urgencyMarkerActive = false;
        public bool _showUrgencyMarkers = true;
        public bool _urgencyMarkerBlinkState = false;
        public int _totalBreakers;
        /// <summary>
        /// Counts the breakers switched so far, capped at _totalBreakers.
        /// </summary>
        public int _flippedBreakers;
        /// <summary>
        /// The breaker marker stays off until Time.time passes this value; it is zero while the
        /// power is off.
        /// </summary>
        public float _disableMarkerTimeStamp;
        
        public void OnEnable()
        {
            _listeners.Register(ObjectMarkerDataConst.MarkerSettingsChanged, OnSettingsChanged);
            _listeners.Register<IState, IState>(GameLoopStateMachineConst.LocalPlayerStateSignalName, OnLocalGameStateChanged);
            _listeners.Register(InteractionManagerConst.InteractionManager, OnInteractionModeChanged);
        }

        public void OnDisable()
        {
            _listeners.UnregisterAll();
        }

        public void OnSettingsChanged()
        {
            _showUrgencyMarkers = MarkerSettingsUtils.GetShowUrgencyMarkers();
            
            if (_markerVe != null)
            {
                _markerVe.Toggle(_showUrgencyMarkers);
            }
        }
        
        public void OnLocalGameStateChanged(IState oldState, IState newState)
        {
            // after the player spawns we want to register the payload and ship power callbacks
            if (newState is PlayerIsAliveState)
            {
                // These subscriptions exist only while the local player is alive; any other state
                // removes them by tag.
                _listeners.Register<CarryableObject>(LocalPlayerListener.CarriedPayloadChanged, OnLocalPayloadChanged);
                _listeners.Register<bool>(CarryablePowerManagerConsts.OnPlayerShipPowerChanged, OnPlayerShipPowerChanged);
                
                var shipCore = ShipCoreModuleRef.Value as ShipCoreModule;
                
                if (shipCore != null)
                {
                    // The breaker callback is added to the circuits every time the player enters
                    // the alive state.
                    shipCore.AddPowerCallbackToCircuits(OnPowerBreakerStateChanged);
                }
            }
            else
            {
                _listeners.UnregisterTag(LocalPlayerListener.CarriedPayloadChanged);
                _listeners.UnregisterTag(CarryablePowerManagerConsts.OnPlayerShipPowerChanged);
            }
        }
        
        public void Init()
        {
            // A new power-type marker data with SpawnMarker set is used to fetch the marker from
            // the manager.
            _markerData = new ObjectMarkerData();
            _markerData.MarkerType = ObjectMarkerData.EMarkerType.Power;
            _markerData.SpawnMarker = true;
            
            var markerManager = Core.Directory.GetService<TacticalSceneViewManager>();
            
            // Query Marker VE to update countdown 
            _markerVe = markerManager.GetMarker(_markerData);
            
            // Without the marker nothing is subscribed, so target and enable events are not
            // handled.
            if (_markerVe == null)
            {
                Core.Logger.Log($"[UrgencyMarkerProvider] Trying to get urgency marker, but it wasn't there");
                return;
            }
            
            SubscribeToEvents();
        }

        public void SubscribeToEvents()
        {
            _listeners.Register<EUrgencyMarkerTargetSource, Transform>(InteractUrgencyMarkerListener.MarkerTargetRegistered, OnHintMarkerTargetRegistered);
            _listeners.Register<bool>(InteractUrgencyMarkerListener.MarkerEnabledChanged, OnMarkerEnabledChanged);

            //Check if the player is already in the ship with the homunculus
            if (SYSALIN.Game.Player.Player.Local.RelationalState is not SYSALIN.Game.Player.PlayerRelationalShip somaShip || somaShip.Ship == null)
                return;
            
            // The payload manager is taken from the first child of the ship's first child.
            var payloadManager = somaShip.Ship.transform.GetChild(0).GetChild(0).GetComponent<CarryablePayloadManager>();

            // If the homunculus already sits in its socket, the state is set as if it had just
            // been inserted and the conditions are checked.
            if (payloadManager._carryablesSockets.TryGetValue("HomunculusSocket", out var s))
            {
                var csm = s as CarryablesSocket;

                if (csm.SnappedObject != null)
                {
                    _homunculusIsInCore = true;
                    _homunculus = csm.SnappedObject;
                    
                    CheckConditions();
                }
            }
        }
        
        public void OnHintMarkerTargetRegistered(EUrgencyMarkerTargetSource targetSource, Transform target)
        {
            // A later registration for the same source replaces the earlier transform.
            if (_markerTargets.TryGetValue(targetSource, out Transform trns))
                _markerTargets[targetSource] = target;
            else
                _markerTargets.Add(targetSource, target);
        }
        
        public void CreateMarker()
        {
            var markerManager = Core.Directory.GetService<TacticalSceneViewManager>();
            
            // The marker for _markerData is added and then fetched again, so _markerVe refers to
            // the element the manager created.
            markerManager.AddObjectMarker(_markerData, true, false);
            
            _markerVe = markerManager.GetMarker(_markerData);
            _markerVe.ToggleUrgencyIcon(true);
            _markerVe.AddToClassList(MARKER_SHRINK_TRANSITION);
            _markerVe.ShowHealthBar(false);
            
            // The additional text is emptied so the marker shows only its label.
            _markerVe.Data.AdditionalText = new DefaultableLocalizedString(string.Empty, null);
            _markerVe.Toggle(_showUrgencyMarkers);
        }
        
        public void OnMarkerEnabledChanged(bool isEnabled)
        {
            if (isEnabled)
            {
                CreateMarker();
            }
        }
        
        public void MarkerBlink()
        {
            // Each call flips the state, so alternate calls show and hide the urgency icon.
            _urgencyMarkerBlinkState = !_urgencyMarkerBlinkState;
            
            if (_urgencyMarkerBlinkState) 
                _markerVe.ShowUrgencyIcon();
            else 
                _markerVe.HideUrgencyIcon();
        }
        
        public bool StopBlink()
        {
            // The assignment's value is returned, so the result is always false.
            return _urgencyMarkerBlinkState = false;
        }

        public void UpdateMarker(Transform target, ContextInfo info)
        {
            // The marker is created on first use.
            if (_markerVe == null)
                CreateMarker();
            
            _markerData.FollowTarget = target;
            // The position is copied once; the event handlers set worldPos again when the marker
            // must move.
            _markerVe.worldPos = target.position;
            
            _markerVe.UpdateIcon(info.Icon);
            _markerVe.UpdateLabel(info.Label);
            _markerVe.Toggle(_showUrgencyMarkers);
            
            // Marks a placement as shown, which stops CheckConditions from trying others until
            // DisableMarker runs.
            _urgencyMarkerActive = true;
            
            if (!_markerVe.IsBlinking)
                _markerVe.IsBlinking = true;
        }
        
        public void DisableMarker()
        {
            if (_markerVe == null)
                return;
            
            _markerVe.ShowHealthBar(false);
            _markerVe.StopAllAnimations();
            _markerVe.Toggle(false);
            
            // Clearing this lets the next CheckConditions choose a placement again.
            _urgencyMarkerActive = false;
            _urgencyMarkerBlinkState = false;
        }
        
        public void CheckConditions()
        {
            if (!_urgencyMarkerActive)
            {
                // The order sets priority: the power button first, then the core, the homunculus
                // and the breakers, and the first match wins.
                if (MarkerOnPowerButton() || MarkerOnShipCore() || MarkerOnHomunculus() || MarkerOnBreakers())
                {
                    _urgencyMarkerActive = true;
                }
            }
        }
        
        public bool MarkerOnShipCore()
        {
            //the marker exists before the start of the game, but the world positoin is set only after player spawns in the ship
            if (_markerVe != null && (_markerVe.WorldPos == Vector3.zero)) return false;

            var local = _homunculusLocalCarry;
            var wasEjected = _homunculusWasEjected;
            // For example, with nothing shown and the homunculus outside the core but carried by
            // the local player, localCarry is true and the core is marked.
            var localCarry = !_urgencyMarkerActive && !_homunculusIsInCore && local;
            // With a marker already shown, the core stays marked while the homunculus is in the
            // core or carried locally.
            var pickuped = _urgencyMarkerActive && (_homunculusIsInCore || (!_homunculusIsInCore && local));

            //We want to mark the core once the local homunculus touches it
            if (localCarry || pickuped || wasEjected)
            {
                UpdateMarker(_markerTargets[EUrgencyMarkerTargetSource.ShipCore], MarkerOnShipCoreInfo);
                return true;
            }
            else
            {
                return false;
            }
        }
        
        public bool MarkerOnHomunculus()
        {
            // Applies only when no marker is shown and the homunculus is neither in the core nor
            // carried locally; a null _homunculus gives no placement.
            if (!_urgencyMarkerActive && !_homunculusIsInCore && !_homunculusLocalCarry)
            {                
                if (_homunculus is null)
                    return false;
                
                UpdateMarker(_homunculus.transform, MarkerOnHomunculusInfo);
                
                return true;
            }
            else
                return false;
        }
        
        public bool MarkerOnPowerButton()
        {
            // Because && binds tighter than ||, the button is marked when the homunculus is in the
            // core or carried locally and the ship is unpowered, or once after all breakers were
            // switched on.
            if (((_homunculusIsInCore 
                    || (!_homunculusIsInCore && _homunculusLocalCarry)) 
                    && !_shipPowered) 
                    || _lastBreakerStateChange && !_breakersWarningThrown)
            {
                UpdateMarker(_markerTargets[EUrgencyMarkerTargetSource.ShipPowerButton], MarkerOnPowerButtonInfo);
            
                // The breaker warning is raised only once, until the power goes off again.
                if (_lastBreakerStateChange && !_breakersWarningThrown)
                    _breakersWarningThrown = true;
            
                return true;
            }
            else
                return false;
        }
        
        public bool MarkerOnBreakers()
        {
            // Requires the homunculus in the core, the ship powered and no forced delay.
            if (_homunculusIsInCore && _shipPowered && !_disableMarkerAfterDelay)
            {                
                // For example, 4 breakers with 2 flipped and Time.time past the timestamp mark the
                // breakers; with 0 breakers known nothing is marked.
                if ((_totalBreakers != 0 && _flippedBreakers != _totalBreakers) && Time.time > _disableMarkerTimeStamp)
                {
                    UpdateMarker(_markerTargets[EUrgencyMarkerTargetSource.ShipPowerBreaker], MarkerOnBreakersInfo);
                    return true;
                }
            }
            
            return false;
        }

        public void OnCarryableInserted(ICarryablesSocket socket, SYSALIN.Game.Player.Player previousPlayer, CarryableObject carryable)
        {
            // Only the homunculus socket counts, and HomunculusRef must reference a
            // CarryablesSocket.
            if (socket.SocketId == (HomunculusRef.Value as CarryablesSocket).SocketId)
            {
                _homunculus = carryable;
                
                if (_markerVe != null)
                    _markerVe.CrewMemberCanCarry = true;
                
                // When the local player inserted it, the ejected flag is set and
                // _homunculusIsInCore is left unchanged.
                if (previousPlayer == SYSALIN.Game.Player.Player.Local)
                {
                    if (!_homunculusWasEjected)
                        _homunculusWasEjected = true;
                        
                    CheckConditions();
                    
                    // Checked again after CheckConditions so the marker is pointed at the core and
                    // its position corrected.
                    if (MarkerOnShipCore())
                    {
                        Vector3 worldPos = _markerVe.WorldPos;
                        Vector3 trans = _markerTargets[EUrgencyMarkerTargetSource.ShipCore].position;
                        if (worldPos != trans)
                            _markerVe.worldPos = _markerTargets[EUrgencyMarkerTargetSource.ShipCore].position;
                    }
                    
                    return;
                }
                
                // Insertion by anyone else puts the homunculus in the core.
                _homunculusIsInCore = true;
                
                CheckConditions();

                if (MarkerOnShipCore())
                    _markerVe.worldPos = _markerTargets[EUrgencyMarkerTargetSource.ShipCore].position;
            }

        }
        
        public void OnCarryableEjected(ICarryablesSocket socket, CarryableObject carryable)
        {
            if (socket.SocketId == (HomunculusRef.Value as CarryablesSocket).SocketId)
            {
                if (_markerVe != null)
                    _markerVe.CrewMemberCanCarry = false;
                
                // Both flags are cleared, so the homunculus itself becomes the candidate target.
                _homunculusIsInCore = false;
                _homunculusLocalCarry = false;
                
                CheckConditions();
                
                if (MarkerOnHomunculus())
                    _markerVe.worldPos = carryable.transform.position;
            }
        }
        
        public void OnPlayerShipPowerChanged(bool isPowered)
        {
            _shipPowered = isPowered;
            
            if (isPowered)
            {
                // For example, Time.time 100, a last breaker change of true and a post-shutdown
                // delay of 5 give 105, and the breaker marker waits until then.
                if (_lastBreakerStateChange && DisableBreakerMarkerDelayPostShutdown != 0)
                    _disableMarkerTimeStamp = Time.time + DisableBreakerMarkerDelayPostShutdown;
                else
                    _disableMarkerTimeStamp = Time.time + DisableBreakerMarkerDelayPreShutDown;
                
                if (!_shipPoweredOnce)
                    _shipPoweredOnce = true;
            }
            else
            {
                // Losing power re-arms the breaker warning and removes the delay.
                _breakersWarningThrown = false;
                _disableMarkerTimeStamp = 0f;
            }
            
            CheckConditions();

            // Both checks run after CheckConditions so the marker position follows the matching
            // placement; if both match, the button position is applied last.
            if (MarkerOnBreakers())
                _markerVe.worldPos = _markerTargets[EUrgencyMarkerTargetSource.ShipPowerBreaker].position;
            
            if (MarkerOnPowerButton())
                _markerVe.worldPos = _markerTargets[EUrgencyMarkerTargetSource.ShipPowerButton].position;  
        }
        
        public void OnPowerBreakerStateChanged(bool breakerOn)
        {
            // Each event counts as one flip, capped at the total; for example, 3 of 3 stays 3.
            _flippedBreakers = _flippedBreakers + 1 > _totalBreakers ? _totalBreakers : _flippedBreakers + 1;
            
            // Switching the last breaker before the ship was ever powered hides the marker and
            // delays breaker hints.
            if (ForceActivateSystemTime != 0 && _flippedBreakers == _totalBreakers && !_shipPoweredOnce)
            {
                _disableMarkerAfterDelay = true;
                
                _disableMarkerTimeStamp = Time.time + ForceActivateSystemTime;
                
                DisableMarker();
            }
            
            // Only switching a breaker on updates whether all breakers are on.
            if (!breakerOn)
                return;
            
            if (_flippedBreakers == _totalBreakers)
                _lastBreakerStateChange = true;
            else
                _lastBreakerStateChange = false;
        }
        
        public void OnLocalPayloadChanged(CarryableObject carryable)
        {
            if (carryable != null)
            {
                // Any non-null carried object sets the flag; it is not compared with _homunculus.
                _homunculusLocalCarry = true; 
                
                CheckConditions();

                if (MarkerOnShipCore())
                {
                    if (_markerVe.WorldPos != _markerTargets[EUrgencyMarkerTargetSource.ShipCore].position)
                        _markerVe.worldPos = _markerTargets[EUrgencyMarkerTargetSource.ShipCore].position;
                }
            }
            else
            {
                _homunculusLocalCarry = false;
                CheckConditions();
                
                // After a drop, the marker moves to the homunculus if that check matches and to
                // the core if that check matches; both checks run.
                if (MarkerOnHomunculus())
                    _markerVe.worldPos = _homunculus.transform.position;
                
                if (MarkerOnShipCore())
                {
                    if (_markerVe.WorldPos != _markerTargets[EUrgencyMarkerTargetSource.ShipCore].position)
                        _markerVe.worldPos = _markerTargets[EUrgencyMarkerTargetSource.ShipCore].position;
                }

            }
        }
    }
}
