using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;
using SYSALIN.Network;
using SYSALIN.Objects;
using SYSALIN.Space;
using SYSALIN.Space.SpaceObjects;
using SYSALIN.Ship.Tracking;
using Cinemachine;
using FMODUnity;
using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Ship.Tracking
{
    /// <summary>
    /// Photon calls OnPhotonSerializeView only when this component is in a PhotonView's observed
    /// list.
    /// </summary>
    public class TrackingComponent : MonoBehaviourPun, IPunObservable
    {
        public const float COLLISION_CHECK_RADIUS = 0.5f;
        public const int NUMBER_OF_TRIES_TO_SPAWN_TRACKER = 4;

        /// <summary>
        /// The trackers that have been launched that do not have a parent ship yet. Only applies to the master client, who is spawning the trackers.
        /// </summary>
        public readonly List<CarryableObject> _incomingTrackers = new List<CarryableObject>();
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        [SerializeField]
        public TrackingComponentPositions allowedTrackerSpawnPositions;
        /// <summary>
        /// Trackers hands out this list itself, not a copy, so edits by callers change this
        /// component's state directly.
        /// </summary>
        public readonly List<CarryableObject> _trackers = new List<CarryableObject>();

        /// <summary>
        /// Is there any ship looking at this ship?
        /// </summary>
        public bool IsShipBeingTracked {
            // Every tracker is scanned on each read. An empty list gives false.
            get => Trackers.Exists(t => t.spaceCraftsLooking.Count > 0);
        }

        /// <summary>
        /// List of the trackers that have parented to this ship and are now part of it until they're done being tracked.
        /// </summary>
        public List<CarryableObject> Trackers {
            get => _trackers; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ContextMenu("Create tracking beacon at random allowed position")]
        public void CreateTrackingDeviceInAllowedPosition()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFullySeen(ISpaceCraft shipLooking, bool isFullyScanned)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLooking(ISpaceCraft shipLooking, bool isLooking)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SignatureHeard(ISpaceCraft spaceCraftHearing)
        {
        }

        public event Action PlayerShipStartedBeingTracked;

        public event Action<ISpaceCraft, bool> SpaceCraftFullyLookedChanged;

        public event Action<ISpaceCraft> SpaceCraftHeardSignature;

        public event Action<ISpaceCraft, bool> SpaceCraftLookingChanged;

        public event Action<CarryableObject> TrackerAdded;

        public event Action<CarryableObject> TrackerRemoved;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DoesPositionPassCollisionCheck(Vector3 position)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3? GetAllowedPosition()
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleReceivingTrackersList(PhotonStream stream)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTracker(CarryableObject tracker)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveTracker(CarryableObject tracker)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
        }

        /// <summary>
        /// RPC parameters carry view IDs instead of object references because Photon can send only
        /// serializable types. Each ID names a PhotonView on the receiving client.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void SignatureHeardRpc(int spaceCraftHearingViewId)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void SpaceCraftHasFullyLookedRpc(int shipLookingViewId, bool isFullyScanned)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void SpaceCraftStartedLookingRpc(int shipLookingViewId, bool isLooking)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
        }
	}
}
