using SYSALIN;
using UI.ObjectMarker;
using UnityEngine;
using Debug = UnityEngine.Debug;
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Network;
using System.Linq;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Client.Player;
using SYSALIN.Game.SpaceObjects;
using Gameplay.Tags;

namespace UI.ObjectMarker
{
    /// <summary>
    /// (Core-level). This class is responsible for handling a collection of information about markers, including their data in the scene
    /// </summary>
    
    public partial class ObjectMarkerRepository : MonoBehaviour
    {
        public static ObjectMarkerRepository Instance { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        
        /// <summary>
        /// A list of all of the data, for all marker types. Provides a single location for keeping track of where a marker is, but providers will only have access to their own types so the list should only be accessed through the provider
        /// </summary>
        public List<ObjectMarkerData> markers = new List<ObjectMarkerData>();
        
        /// <summary>
        /// A dictionary of all data providers currently active
        /// </summary>
        public Dictionary<Type, IMarkerProvider> providers = new Dictionary<Type, IMarkerProvider>();

        
        
        public Action<ObjectMarkerData> OnMarkerAdded;
        public Action<ObjectMarkerData> OnMarkerRemoved;
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            Instance = this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Runs in Start so every Awake, including the one that sets Instance, has finished.
            GetProvider<OrbitObjectMarkerData>().CheckForAllOrbitObjects();            
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckQuest(ObjectMarkerData obj)
        {
            CsTag[] objCsTags = null;

            if (obj is OrbitObjectMarker { AssociatedOrbitObject : not null } objectMarker)
                objCsTags = objectMarker.AssociatedOrbitObject.CsTags;

            if (objCsTags == null)
                return;

            if (objCsTags.Matches("Quest"))
                SetupMarkerForQuest(obj);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public T GetProvider<T>() where T : IMarkerProvider
        {
            Type key = typeof(T);
            if(!providers.ContainsKey(key))
            {
                IMarkerProvider provider = Activator.CreateInstance(key) as IMarkerProvider;
                providers.Add(key, provider);
            }
            
            return (T)providers[key];
        }
        
        /// <summary>
        /// Allows you to set the provider rather than rely on the repository's instantiation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetProvider<T>(T prov) where T : IMarkerProvider 
        {
            prov.Data = markers;
            providers[typeof(T)] = prov;
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNewMarkersAllowed(bool allowed)
        {
            var prov = GetProvider<OrbitObjectMarkerData>();
            prov.CanAddNewMarkers = allowed;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
            // Goes backwards so the loop stays valid if Dispose removes a marker from the list.
            for (int i = markers.Count - 1; i >= 0; i--)
            {
                if (markers[i] is OrbitObjectMarker markerData)
                {
                    if (markerData.AssociatedOrbitObject != null)
                    {
                        if (markerData.AssociatedOrbitObject.spaceCraft != null && markerData.AssociatedOrbitObject.spaceCraft.ShipModules != null)
                            markerData.AssociatedOrbitObject.spaceCraft.ShipModules.Selection.OnAction -= markerData.AssociatedOrbitObject.OnFocusChanged;

                        markerData.AssociatedOrbitObject.OnMarkerChanged -= markerData.Relocalize;
                    }
                }

                markers[i].Dispose();
            }

            markers.Clear();
        }
        
        /// <summary>
        /// Add a marker to the list, and invoke an event indicating a marker has been added
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(ObjectMarkerData v)
        {
            // Duplicates are ignored and fire no event.
            if (markers.Contains(v))
                return;
            
            if (LevelCalculator.LogMarkers)
            {
                string scObjName;
                GUIDUnion lockedObjGuid;
                if (v is OrbitObjectMarker markerData)
                {
                    // Assumes the orbit object is set; the logging path throws for a marker that
                    // was never initialized.
                    lockedObjGuid = markerData.AssociatedOrbitObject.guid.Value;
                    scObjName = markerData.AssociatedOrbitObject.ObjectName.IsProperlyDefined()
                        ? markerData.AssociatedOrbitObject.ObjectName.Value
                        : markerData.AssociatedOrbitObject.name;
                }
                else
                {
                    lockedObjGuid = new GUIDUnion((string)null);
                    scObjName = "";
                }

                Debug.Log($"Adding Marker - Name: {scObjName}, Type: {v.MarkerType}, GUID: {lockedObjGuid}");
            }
            
            markers.Add(v);
            
            OnMarkerAdded?.Invoke(v);
        }

        /// <summary>
        /// Remove a marker from the list, invoke an event indicating a marker has been removed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(ObjectMarkerData t)
        {
            var markerData = t as OrbitObjectMarker;

            if (markerData != null)
            {

                if (markerData.AssociatedOrbitObject != null)
                {
                    if (markerData.AssociatedOrbitObject.spaceCraft != null && markerData.AssociatedOrbitObject.spaceCraft.ShipModules != null)
                        markerData.AssociatedOrbitObject.spaceCraft.ShipModules.Selection.OnAction -= markerData.AssociatedOrbitObject.OnFocusChanged;

                    markerData.AssociatedOrbitObject.OnMarkerChanged -= markerData.Relocalize;
                }
            }
            
            if (markers.Contains(t))
                markers.Remove(t);

            // Disposed and reported even when it was not in the list, so the same marker can be
            // disposed twice.
            t?.Dispose();
            
            // Listeners receive the marker after it has been disposed.
            OnMarkerRemoved?.Invoke(t);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ObjectMarkerData> GetMarkers()
        {
            return markers;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            providers.Clear();
            // After this GetProvider throws, so nothing may ask for providers once destroyed.
            providers = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            Dispose();
        }
        
        /// <summary>
        /// Fetch the marker that belongs to a certain transform
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectMarkerData GetMarker(Transform transform)
        {
            for (int i = 0; i < markers.Count; i++)
            {
                if (markers[i].FollowTarget == transform)
                    return markers[i];
            }

            return null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleView()
        {
        }
    }
}
