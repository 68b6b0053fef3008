/*
 * Tracks the beacons attached to a ship and shares that state over Photon. On each serialization
 * the writing side sends its trackers' view ids, and readers resolve them and replace their list,
 * raising TrackerAdded and TrackerRemoved only for real changes. SetLooking, SetFullySeen and
 * SignatureHeard broadcast RPCs to every client, including the caller. There the sender's id is
 * turned back into a SpaceCraft, local events fire, and some are also published on the scene's
 * ModelEventBus. Lookers are stored per tracker, so whether the ship counts as tracked depends on
 * the trackers present when a look RPC arrives.
 */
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
    public partial class TrackingComponent : MonoBehaviourPun, IPunObservable
    {
        /// <summary>
        /// Any collider within this radius of a candidate spot rejects that spot.
        /// </summary>
        public const float COLLISION_CHECK_RADIUS = 0.5f;
        /// <summary>
        /// This is the number of random draws GetAllowedPosition makes. Draws can repeat, so fewer
        /// distinct spots may be checked.
        /// </summary>
        public const int NUMBER_OF_TRIES_TO_SPAWN_TRACKER = 4;

        /// <summary>
        /// The trackers that have been launched that do not have a parent ship yet. Only applies to the master client, who is spawning the trackers.
        /// </summary>
        public readonly List<CarryableObject> _incomingTrackers = new List<CarryableObject>();
        /// <summary>
        /// Holds the bus subscription made in Start so that OnDestroy can drop it.
        /// </summary>
        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
        [SerializeField]
        public TrackingComponentPositions allowedTrackerSpawnPositions;
        public readonly List<CarryableObject> _trackers = new List<CarryableObject>();

        /// <summary>
        /// Is there any ship looking at this ship?
        /// </summary>
        public bool IsShipBeingTracked {
            // False when there are no trackers; true once any tracker has at least one ship in its
            // spaceCraftsLooking.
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

        /// <summary>
        /// The master sends the view ids of the trackers on this ship; the others take the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            if (stream.IsWriting)
            {
                // The count goes first so the reader knows how many ids follow. Each tracker
                // writes exactly one int, with 0 for a missing tracker or view, which keeps both
                // sides aligned.
                stream.SendNext(_trackers.Count);
                foreach (var tracker in _trackers)
                {
                    stream.SendNext(tracker != null && tracker.photonView != null ? tracker.photonView.ViewID : 0);
                }
            }
            else
            {
                HandleReceivingTrackersList(stream);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFullySeen(ISpaceCraft shipLooking, bool isFullyScanned)
        {
            // NetworkId is the id the receiving RPC passes to PhotonView.Find. A null ship sends
            // nothing, and the same holds for the two calls below.
            if (shipLooking != null)
                photonView.RPC(nameof(SpaceCraftHasFullyLookedRpc), RpcTarget.All, shipLooking.NetworkId, isFullyScanned);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLooking(ISpaceCraft shipLooking, bool isLooking)
        {
            if (shipLooking != null)
                photonView.RPC(nameof(SpaceCraftStartedLookingRpc), RpcTarget.All, shipLooking.NetworkId, isLooking);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SignatureHeard(ISpaceCraft spaceCraftHearing)
        {
            if (spaceCraftHearing != null)
                photonView.RPC(nameof(SignatureHeardRpc), RpcTarget.All, spaceCraftHearing.NetworkId);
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
            // True only when no collider overlaps the sphere of COLLISION_CHECK_RADIUS around the
            // point.
            return !Physics.CheckSphere(position, COLLISION_CHECK_RADIUS);
        }

        /// <summary>
        /// A free spot for a tracker among the allowed positions (taken as the ship's local
        /// positions), tried at random up to NUMBER_OF_TRIES_TO_SPAWN_TRACKER times; null when none
        /// was free.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3? GetAllowedPosition()
        {
            var positions = allowedTrackerSpawnPositions != null ? allowedTrackerSpawnPositions.TrackingPositions : null;
            if (positions == null || positions.Length == 0)
                return null;

            for (int i = 0; i < NUMBER_OF_TRIES_TO_SPAWN_TRACKER; i++)
            {
                // Integer Random.Range excludes its upper bound, so every index can be drawn; for
                // example, with three spots the draws 2, 0, 2, 1 check spot 2 twice.
                // TransformPoint applies the ship's position, rotation and scale.
                var position = transform.TransformPoint(positions[UnityEngine.Random.Range(0, positions.Length)]);
                if (DoesPositionPassCollisionCheck(position))
                    return position;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HandleReceivingTrackersList(PhotonStream stream)
        {
            // Every id must be read, even unresolved ones, to keep the stream in step. Ids whose
            // view or CarryableObject is not found on this client are dropped.
            int count = (int)stream.ReceiveNext();
            var received = new List<CarryableObject>();
            for (int i = 0; i < count; i++)
            {
                var tracker = PhotonView.Find((int)stream.ReceiveNext())?.GetComponent<CarryableObject>();
                if (tracker != null)
                    received.Add(tracker);
            }

            // A copy is iterated because RemoveTracker changes _trackers. Example: local [A, B]
            // and received [B, C] remove A, add C and leave B untouched. Only TrackerRemoved(A)
            // and TrackerAdded(C) fire, and the list becomes [B, C].
            foreach (var tracker in _trackers.ToArray())
            {
                if (!received.Contains(tracker))
                    RemoveTracker(tracker);
            }
            foreach (var tracker in received)
            {
                AddTracker(tracker);
            }
        }

        /// <summary>
        /// A tracker has parented to this ship: it is no longer incoming and counts among its
        /// trackers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTracker(CarryableObject tracker)
        {
            // Null and already-known trackers are ignored, so the reading side can re-add its
            // whole received list each time without repeated events.
            if (tracker == null || _trackers.Contains(tracker))
                return;

            // Removing from the incoming list does nothing when the tracker was not in it.
            _incomingTrackers.Remove(tracker);
            _trackers.Add(tracker);
            TrackerAdded?.Invoke(tracker);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveTracker(CarryableObject tracker)
        {
            // The event fires only when the tracker really was in the list.
            if (_trackers.Remove(tracker))
                TrackerRemoved?.Invoke(tracker);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            _listeners.Clear();
        }

        /// <summary>
        /// A tracker that drifts off into space has left the ship.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnObjectEnteredSpace(IEnvironmentalObject environmentalObject)
        {
            // Every carryable object entering space reaches this handler; RemoveTracker ignores
            // any that are not this ship's trackers.
            if (environmentalObject is CarryableObject tracker)
                RemoveTracker(tracker);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void SignatureHeardRpc(int spaceCraftHearingViewId)
        {
            // A view id that does not resolve to a SpaceCraft on this client ends the call without
            // events.
            var spaceCraft = FindSpaceCraft(spaceCraftHearingViewId);
            if (spaceCraft == null)
                return;

            SpaceCraftHeardSignature?.Invoke(spaceCraft);
            // The local event fires before the bus publish. FindObjectOfType searches the scene on
            // each call, and the publish is skipped when no bus exists.
            FindObjectOfType<ModelEventBus>()?.OnSpaceCraftHeardSignature?.Publish(spaceCraft);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void SpaceCraftHasFullyLookedRpc(int shipLookingViewId, bool isFullyScanned)
        {
            var spaceCraft = FindSpaceCraft(shipLookingViewId);
            if (spaceCraft != null)
                SpaceCraftFullyLookedChanged?.Invoke(spaceCraft, isFullyScanned);
        }

        /// <summary>
        /// A ship starts or stops looking at this ship's trackers; when the first one starts, the
        /// ship is being tracked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [PunRPC]
        public void SpaceCraftStartedLookingRpc(int shipLookingViewId, bool isLooking)
        {
            var spaceCraft = FindSpaceCraft(shipLookingViewId);
            if (spaceCraft == null)
                return;

            // The tracked state is sampled before the lookers change, so only a change from
            // untracked to tracked raises the started events.
            bool wasTracked = IsShipBeingTracked;
            foreach (var tracker in _trackers)
            {
                // Stopping removes the ship from every tracker, and starting adds it to each
                // tracker at most once.
                if (!isLooking)
                    tracker.spaceCraftsLooking.Remove(spaceCraft);
                else if (!tracker.spaceCraftsLooking.Contains(spaceCraft))
                    tracker.spaceCraftsLooking.Add(spaceCraft);
            }

            SpaceCraftLookingChanged?.Invoke(spaceCraft, isLooking);
            // Example: with two trackers and no lookers, a first ship starting to look turns the
            // state from false to true, so both started events fire. A second ship starting, or
            // any ship stopping, raises neither. With no trackers the state stays false.
            if (!wasTracked && IsShipBeingTracked)
            {
                PlayerShipStartedBeingTracked?.Invoke();
                FindObjectOfType<ModelEventBus>()?.OnPlayerShipStartedBeingTracked?.Publish();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Without a ModelEventBus in the scene no subscription is made, so trackers entering
            // space are not removed through this path.
            FindObjectOfType<ModelEventBus>()?.OnObjectEnteredSpace?.Listen(OnObjectEnteredSpace, _listeners);
        }

        private static SpaceCraft FindSpaceCraft(int viewId)
        {
            var view = PhotonView.Find(viewId);
            // Returns null when the view is not found or carries no SpaceCraft component.
            return view != null ? view.GetComponent<SpaceCraft>() : null;
        }
	}
}
