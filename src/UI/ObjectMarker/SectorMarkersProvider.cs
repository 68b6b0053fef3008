/*
 * Adds tactical markers for the asteroids, iridium deposits and surveyable orbit objects of game
 * session sectors, and removes them again. Init subscribes, for each available sector, to update,
 * object-added and object-removed events named after that sector. Entering a sector flushes
 * pending marker updates, and if fewer markers exist than the sector has objects, it offers every
 * object for a marker and stops listening to that sector's updates. Removal takes the marker out
 * of the manager and out of this provider's maps.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Utils;
using DG.Tweening;
using UI.Core;
using UnityEngine;
using Asteroid = SYSALIN.Game.Scenarios.Actions.Asteroid;

namespace UI.ObjectMarker
{
    public class SectorMarkersProvider : MarkerProvider<OrbitObject>, IMarkerProvider, IDisposable
    {
        public GameSessionSector currentSector = default;
        public void Init()
        {
            foreach (var sector in GameSession.Instance.AvailableSectors.Values)
            {
                if (sector == null) continue;
                
                // Event names join the sector name to the event constant, so each sector has its
                // own three subscriptions.
                _listeners.Register<GameSessionSector>($"{sector.SectorName}.{GameSectorConst.EventUpdate}", OnSectorEntered);
                _listeners.Register<IBaseObject>($"{sector.SectorName}.{GameSectorConst.EventObjectAdded}", OnSectorObjectAdded);
                _listeners.Register<IBaseObject>($"{sector.SectorName}.{GameSectorConst.EventObjectRemoved}", OnSectorObjectRemoved);
            }
        }

        public void OnSectorEntered(GameSessionSector sector)
        {
            if (sector == null) return;
            
            currentSector = sector;

            // Pending marker updates are flushed before markers are added for the new sector.
            Core.Directory.GetService<ObjectMarkerService>().onMarkersUpdated.Flush();

            // For example, 3 markers and 5 objects pass all 5 objects to OnSectorObjectAdded, and
            // after that, update events for this sector are no longer handled.
            if (markers.Count < sector.IBaseObjects.Length)
            {
                foreach (var baseObject in sector.IBaseObjects)
                {
                    OnSectorObjectAdded(baseObject);
                }

                _listeners.Unregister<GameSessionSector>($"{sector.SectorName}.{GameSectorConst.EventUpdate}", OnSectorEntered);
            }
        }
        
        public void OnSectorObjectAdded(IBaseObject baseObject)
        {
            if (baseObject == null || baseObject.GameObject == null) return;
            
            OrbitObjectMarker marker = null;
            // Only asteroids, iridium deposits and surveyable orbit objects get markers; other
            // objects are ignored.
            if (baseObject is Asteroid ast)
                marker = GetObjectMarker(ast.gameObject);
            else if (baseObject is IridiumDeposit iridium)
                marker = GetObjectMarker(iridium.gameObject);
            else if (baseObject is SurveyableOrbitObject surveyable)
                marker = GetObjectMarker(surveyable.gameObject);

            if (marker == null) return;

            TacticalSceneViewManager manager = Core.Directory.GetService<TacticalSceneViewManager>();
            manager.AddObjectMarker(marker, true, true);
        }

        public void OnSectorObjectRemoved(IBaseObject obj)
        {
            if (obj == null) return;
            
            TacticalSceneViewManager manager = Core.Directory.GetService<TacticalSceneViewManager>();

            if (manager == null)
            {
                Core.Logger.LogError($"No objectmarkerdataservice object");
                return;
            }

            OrbitObject unityObject = obj.GameObject != null ? obj.GameObject.GetComponent<OrbitObject>() : null;


            if (unityObject == null) return;
            // markerId is -1 when the marker is not indexed by id.
            OrbitObjectMarker marker = GetMarkerForItem(EItemType.Other, unityObject, markers, markersById, out int markerId);

            if (marker == null)
            {
                return;
            }

            // The marker's data is dropped from the manager's map, the marker is removed from the
            // view and from both local maps, and the object is passed to CleanUp.
            manager.markers.Remove(marker.Data);
            manager.RemoveObjectMarker(marker);

            markers.Remove(unityObject);
            if (markerId != -1)
                markersById.Remove(markerId);
            IMarkerProvider.CleanUp(unityObject);
        }

        public override void Dispose()
        {
            base.Dispose();
            ClearMarkers();
        }

        /// <summary>
        /// Removes the marker of every object in the sector that was left.
        /// </summary>
        public void OnSectorExited(GameSessionSector sector)
        {
            foreach (var sectorObject in sector.IBaseObjects)
            {
                OnSectorObjectRemoved(sectorObject);
            }
        }
    }
}
