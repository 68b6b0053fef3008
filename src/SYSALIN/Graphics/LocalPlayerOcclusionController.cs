/*
 * Hides and shows ship interior renderers for the local player by matching the player's current
 * occlusion zone against a serialized list of rules. OcclusionNode components register themselves
 * through the static Instance. Game events such as zone triggers, entering or leaving a space, and
 * camera or turret toggles update the zone or a flag and then call UpdateOcclusion, which pushes a
 * show or hide state to every registered node. A node whose Start runs while Instance is still
 * null is never registered, and the zone republish in Register only takes effect while this
 * component is enabled and subscribed.
 */
using System.Collections.Generic;
using SYSALIN.Client.Ship.Hull;
using SYSALIN.Game;
using SYSALIN.Network;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;
using Gameplay.CompositeWeapons;
using Gameplay.Helm;
using UnityEngine;
using Player = SYSALIN.Game.Player.Player;

namespace SYSALIN.Graphics
{    
    public partial class LocalPlayerOcclusionController : MonoBehaviour
    {
        /// <summary>
        /// Each rule names a player zone and the zones to hide while the player is in it;
        /// UpdateOcclusion reads them in array order.
        /// </summary>
        [SerializeField] 
        public OcclusionRule[] occlusionRules;

        /// <summary>
        /// Nodes are appended in registration order and duplicates are not filtered;
        /// UpdateOcclusion and TryFindNearestOcclusionNode both walk this list.
        /// </summary>
        public List<IOcclusionNode> _occlusionNodes = new List<IOcclusionNode>();        // List of all registered occlusion nodes
        /// <summary>
        /// Holds every subscription made in OnEnable so OnDisable can drop them all with one call.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        
        public          float    _timeStamp;
        /// <summary>
        /// Set by zone events and reset to None on space changes; UpdateOcclusion picks rules by
        /// this value.
        /// </summary>
        public OcclusionZoneType _currentZone;    // What zone is the local player currently in
        /// <summary>
        /// Only OnLocalPlayerShipZoneChanged writes this, copying the previous _currentZone before
        /// overwriting it.
        /// </summary>
        public OcclusionZoneType _lastZone;         // The occlusion zone we were in
        public bool              _isOcclusionDisabled; // Is current occlusion disabled all together
        public bool              _isPlayerInTurret;
        public bool              _isPlayerInHelm3rdPersonMode;

        #region Singleton
        /// <summary>
        /// Assigned in Awake; with more than one controller, the one whose Awake ran last is kept.
        /// </summary>
        public static LocalPlayerOcclusionController Instance { get; set; }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Awake()
        {
            Instance = this;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Each Subscribe result goes into _listeners, so disabling the component ends all
            // seven subscriptions.
            _listeners.Add(EventController.ShipExternalViewToggle.Subscribe(OnShipExternalViewToggle));
            _listeners.Add(EventController.PlayerShipDeathInitiated.Subscribe(OnPlayerShipDeathInitiated));
            _listeners.Add(EventController.LifeformStateChanged.Subscribe(OnLifeformStateChanged));
            _listeners.Add(EventController.LocalPlayerShipZoneChanged.Subscribe(OnLocalPlayerShipZoneChanged));
            _listeners.Add(EventController.ObjectEnteredSpace.Subscribe(OnObjectEnteredSpace));
            _listeners.Add(EventController.ObjectLeftSpace.Subscribe(OnObjectLeftSpace));
            _listeners.Add(MessageController.WeaponControlToggle.Subscribe(OnWeaponControlToggle));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnShipExternalViewToggle(ShipExternalCamera.CameraType cameraType)
        {
            // True only for the third-person camera while the local station is Helm; a missing
            // GameplayManager gives a null station, which compares unequal to Helm, so the flag is
            // false.
            _isPlayerInHelm3rdPersonMode = cameraType == ShipExternalCamera.CameraType.ThirdPersonCamera && GameplayManager.Instance?.MyStation == StationType.Helm;
            UpdateOcclusion();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnPlayerShipDeathInitiated()
        {
            // Passes false to ToggleOcclusion, the same call made when the local player starts
            // dying.
            ToggleOcclusion(false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            _listeners.Unsubscribe();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnLifeformStateChanged(ILifeform lifeform, LifeState state, DeathCause cause)
        {
            // Reacts only to the local Player entering Dying.
            if (lifeform is Player { IsLocalPlayer: true } && state == LifeState.Dying)
            {
                ToggleOcclusion(false);
            }
        }

        // Event listener for OnLocalPlayerShipZoneChanged
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnLocalPlayerShipZoneChanged(OcclusionZoneType zone)
        {
            // Shift before assigning so _lastZone holds the zone the player just left.
            _lastZone  = _currentZone;
            _currentZone = zone;

            // While occlusion is disabled the new zone is still recorded, so the next update that
            // runs applies the rule for it.
            if (!_isOcclusionDisabled)
            {
                UpdateOcclusion();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            // All four conditions must hold: the app is not shutting down, the new space is a
            // HullRoom, the object is the local Player, and chat is not visible; a null
            // ChatManager counts as not visible.
            if (!GameplayManager.AppIsShuttingDown && environmentalObject.CurrentSpace is HullRoom && environmentalObject is Player { IsLocalPlayer: true } && ChatManager.Instance?.CurrentState != ChatChannelState.Visible)
            {
                // Clears to None without touching _lastZone, so the rule whose PlayerZone is None
                // applies until a zone trigger publishes a new zone.
                _currentZone = OcclusionZoneType.None;
            
                UpdateOcclusion();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnObjectLeftSpace(IEnvironmentalObject environmentalObject)
        {
            // Any kind of space counts here, unlike the HullRoom check on entry.
            if (environmentalObject is Player {IsLocalPlayer: true})
            {
                _currentZone = OcclusionZoneType.None;
                UpdateOcclusion();
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetZone()
        {
            _currentZone = OcclusionZoneType.None;
            UpdateOcclusion();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DebugToggleOn()
        {
            ToggleOcclusion(true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DebugToggleOff()
        {
            ToggleOcclusion(false);
        }

        // Register an occlusion node
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Register(IOcclusionNode trigger)
        {
            // Publishing the current zone again re-runs OnLocalPlayerShipZoneChanged, so a late
            // node at once receives the active rule; that handler also sets _lastZone equal to
            // _currentZone.
            _occlusionNodes.Add(trigger);
            EventController.LocalPlayerShipZoneChanged.Publish(_currentZone);
        }

        // Unregister an occlusion node
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Unregister(IOcclusionNode trigger)
        {
            // List.Remove drops only the first matching entry and does nothing if the node is
            // absent.
            _occlusionNodes.Remove(trigger);
        }

        // Event listener for WeaponControlToggle
        // enter or leave weapon mode, toggle roof occlusion ON or OFF
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnWeaponControlToggle(CompositeWeaponModule weaponMediator, bool toggle)
        {
            // Records the turret state from the toggle argument; the weapon module argument is not
            // read.
            _isPlayerInTurret = toggle;
            UpdateOcclusion();
        }

        // Set current occlusion, hide active occlusion, show applicable occlusion
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateOcclusion()
        {
            // Every rule whose PlayerZone matches is applied in order, so when several match, a
            // node's final state comes from the last one; with no match, nodes keep their previous
            // state. Example: a rule for Bridge whose HideZones holds None shows every node except
            // those whose zone is None.
            for (int i = 0; i < occlusionRules.Length; i++)
            {
                if (occlusionRules[i].PlayerZone != _currentZone)
                {
                    continue;
                }

                foreach (IOcclusionNode node in _occlusionNodes)
                {
                    // A node is shown unless its own zone is listed in the rule's HideZones.
                    node.ToggleRenderers(!occlusionRules[i].HideZones.Contains(node.OcclusionZone));
                }
            }
        }

        /// <summary>
        /// Linear scan over all registered nodes by straight-line distance to WorldPosition; the
        /// strict less-than keeps the earlier node on ties, and an empty list returns false with a
        /// null node. Example: nodes at distances 5 and 3 give the second one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool TryFindNearestOcclusionNode(Vector3 worldPosition, out IOcclusionNode nearestNode)
        {
            // distance to nearest node
            var min_distance = float.MaxValue;
            nearestNode = null;
            foreach (IOcclusionNode node in _occlusionNodes)
            {
                var distance = Vector3.Distance(worldPosition, node.WorldPosition);
                if (distance < min_distance)
                {
                    min_distance = distance;
                    nearestNode  = node;
                }
            }

            return nearestNode != null;
        }



        /// <summary>
        /// Serializable so rules can be edited in the inspector as entries of occlusionRules.
        /// </summary>
        [System.Serializable]
        public class OcclusionRule
        {
            public OcclusionZoneType PlayerZone;
            public List<OcclusionZoneType> HideZones;
        }
    }
}
