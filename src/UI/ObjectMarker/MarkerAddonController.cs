/*
 * Turns aggro reports from the turret and pet aggro checkers of the StarQuestEvents singleton into
 * threat marker events for the marker viewer. OnEnable subscribes to every checker. Each report
 * either identifies a threat or lifts it. Identifying one publishes marker data under
 * ThreatIdentifiedForMarkerKey, stores cleanup work in _onThreatLiftedCallbacks and registers
 * listeners in _listener that call OnThreatLifted once the threat ends. OnThreatLifted runs that
 * stored cleanup once and then publishes ThreatNoLongerForMarkerKey, so _listener and
 * _onThreatLiftedCallbacks are the state the handlers share.
 */
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Game.Player;
using UnityEngine;
using SYSALIN.Network;
using Opsive.Shared.Events;
using Gameplay;
using Gameplay.Quests;
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using Object = UnityEngine.Object;
using EventHandler = Opsive.Shared.Events.EventHandler;
using SYSALIN.Client;
using Gameplay.Tags;
using SYSALIN.Client.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Ship.Modules.Weapons;
using SYSALIN.Objects;
using SYSALIN.Space;

namespace UI.ObjectMarker
{
/// <summary>
/// This class is responsible for tracking which object the player has aggro'ed and uses the EventManager to notify other scripts the target has changed
/// </summary>
    public class MarkerAddonController
    {
        /// <summary>
        /// Source of the ObjectMarkerFactory that builds marker data from the object that triggered
        /// aggro.
        /// </summary>
        public readonly ObjectMarkerViewer _viewer;
        
        /// <summary>
        /// Cleanup for the current threat. OnThreatLifted runs it once and then sets it to null.
        /// </summary>
        public Action _onThreatLiftedCallbacks;

        /// <summary>
        /// Holds every subscription, keyed by name, so a group can be removed with Remove(name) or
        /// all of them with UnsubscribeAll.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listener;   
        
        /// <summary>
        /// Run this before any aggro report is expected. Every checker in both lists gets one
        /// subscription, and the subscriptions are grouped under the list names.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            var sqe = MonoSingleton<StarQuestEvents>.Instance;
            
            for (int i = 0; i < sqe.TurretAggroCheckers.Count; i++)
            {
                _listener.Add(sqe.TurretAggroCheckers[i].Subscribe(OnTurretTargetingEVA), 
                    sqe.TurretAggroCheckers[i],
                    nameof(sqe.TurretAggroCheckers));
            }
            
            for (int i = 0; i < sqe.PetAggroCheckers.Count; i++)
            {
                _listener.Add(sqe.PetAggroCheckers[i].Subscribe(OnDroneTargetingPlayer), 
                    sqe.PetAggroCheckers[i],
                    nameof(sqe.PetAggroCheckers));
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            // Drops every subscription at once, including the listeners added while a threat was
            // active.
            _listener.UnsubscribeAll();
        }
        
        /// <summary>
        /// With a turret and a player it identifies a new threat; with no player, or a player that
        /// fails IsPlayer, it lifts the current one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTurretTargetingEVA(Turret turret, Player player)
        {
            if (player != null)
            {
                if (player.IsPlayer())
                {
                    // Earlier callbacks run before being cleared, so listeners from a previous
                    // threat are released.
                    var pendingCallbacks = _onThreatLiftedCallbacks;
                    // The field is cleared before the old callbacks are invoked, so the callbacks
                    // that follow are built from scratch for the new turret.
                    _onThreatLiftedCallbacks = null;
                    pendingCallbacks?.Invoke();
                    // Publishes the turret's marker data before the new cleanup and listeners are
                    // registered.
                    EventHandler.ExecuteEvent<MarkerData>(ObjectMarkerViewer.ThreatIdentifiedForMarkerKey,
                        _viewer.ObjectMarkerFactory.CreateMarkerDataFromAggroTrigger(turret.NetworkObject));

                    // Added with +=, but the field was just set to null, so this is the only
                    // pending callback.
                    _onThreatLiftedCallbacks += () =>
                    {
                        // Removes the selection and destroyed listeners below, both kept under
                        // "OrbitObject".
                        _listener.Remove(nameof(OrbitObject));
                        // Clears the focus on the turret's network object when the threat ends.
                        turret.NetworkObject.OnFocusLost(null);
                    };

                    _listener.Add(turret.NetworkObject.spaceCraft.ShipModules.Selection.Subscribe(
                        target =>
                        {
                            // Any selection other than the turret lifts the threat.
                            if (target != turret.NetworkObject) OnThreatLifted();
                        }), turret, nameof(OrbitObject));

                    _listener.Add<OrbitObject, DestroyedEvent>(turret.NetworkObject, (obj, _) =>
                    {
                        // A destroyed event lifts the threat only when hit points are at or below
                        // zero.
                        if (obj.HitPoints <= 0)
                        {
                            OnThreatLifted();
                        }
                    });
                }
                else
                {
                    OnThreatLifted();
                }
            }
            else
            {
                OnThreatLifted();
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDroneTargetingPlayer(IDrone drone, Player player)
        {
            // Because && binds tighter than ||, the threat is lifted if any of these holds: no
            // player, not a player, no spacecraft, or a spacecraft that is not embodied. It is
            // also lifted when the player's craft is not the local craft and that player is either
            // in another battlezone or the local craft is tagged safe.
            if (player == null || !player.IsPlayer() || player.spaceCraft == null || player.spaceCraft.embodiment == false ||
                player.spaceCraft != Player.Local.spaceCraft && 
                (!player.IsInSameBattlezone(Player.Local) || Player.Local.SpaceCraft.FirstTaggedWithAny<SafeState>().IsSafe())
               )
            {
                OnThreatLifted();
                return;
            }

            EventHandler.ExecuteEvent<MarkerData>(ObjectMarkerViewer.ThreatIdentifiedForMarkerKey,
                _viewer.ObjectMarkerFactory.CreateMarkerDataFromAggroTrigger(drone.GetOrbitObject()));

            // Assigned with =, so any earlier pending callbacks are replaced without being
            // invoked.
            _onThreatLiftedCallbacks = () =>
            {
                // Removes the listeners grouped under "Player" and then calls the drone's
                // OnDroneDestroyed.
                _listener.Remove(nameof(Player));
                drone.OnDroneDestroyed();
            };

            _listener.Add(player.spaceCraft.ShipModules.Selection.Subscribe(
                target =>
                {
                    // Any selection other than the drone lifts the threat.
                    if (target != drone) OnThreatLifted();
                }));

            // When the player's craft goes away or loses embodiment, the threat is lifted.
            _listener.Add(player, nameof(SpaceCraft), sc =>
            {
                if (sc.spaceCraft == null || sc.spaceCraft.embodiment == false)
                {
                    OnThreatLifted();
                }
            });

            _listener.Add<OrbitObject, DestroyedEvent>(drone.GetOrbitObject(), (obj, _) =>
            {
                if (obj.HitPoints <= 0)
                {
                    OnThreatLifted();
                }
            });
        }
        
        /// <summary>
        /// Safe to call when nothing is pending. The no-longer-threatened event is published even
        /// then.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnThreatLifted()
        {
            if(_onThreatLiftedCallbacks != null)
            {
                // The callbacks run before the field is cleared.
                _onThreatLiftedCallbacks();
                _onThreatLiftedCallbacks = null;
            }

            EventHandler.ExecuteEvent(ObjectMarkerViewer.ThreatNoLongerForMarkerKey);
        }
    }
}
