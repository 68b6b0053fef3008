/*
 * Owns the live pings: it builds one marker GameObject per ping, keys markers by the pinged item,
 * announces additions and removals through events, and expires markers after PING_TIMEOUT_SECONDS.
 * A ping starts in SharePing with a definition. Inside a Photon room it goes out as an RPC to all
 * clients, the sender included. Each client then resolves the item from a view id and index in
 * SharedPing before adding the marker locally. The static helpers act through Instance, which
 * Awake sets, so they depend on a live component.
 */
using Photon.Pun;
using System;
using System.Collections.Generic;
using System.Linq;
using UI.ObjectMarker;
using UnityEngine;

namespace UI.Ping
{
    public partial class PingComponent : MonoBehaviourPun
    {
        public static PingComponent Instance { get; set; }
        public const float PING_TIMEOUT_SECONDS = 100f;
        public event Action<PingMarkerData> OnPingAdded;
        public event Action<PingMarkerData> OnPingRemoved;

        /// <summary>
        /// Each pinged item maps to every marker currently shown on it; one item can hold several.
        /// </summary>
        public Dictionary<PingableItem, List<PingMarkerData>> pings = new Dictionary<PingableItem, List<PingMarkerData>>();

        public PingLogger logger = new PingLogger();

        public static RaycastHit[] _raycastHitCache;
        /// <summary>
        /// Entries are enqueued in start-time order, so the head is always the oldest. The queue is
        /// static, so it is shared across instances until OnDestroy clears it.
        /// </summary>
        public static Queue<ActivePing> _activePings = new Queue<ActivePing>();
        public static void CheckMarkerTimeout()
        {
            // Only the head needs checking, because later entries started no earlier. Example:
            // with the 100 s timeout, a ping started at time 20 is removed once Time.time passes
            // 120.
            while(_activePings.Count > 0 && Time.time - _activePings.Peek().StartTime > PING_TIMEOUT_SECONDS)
            {
                ActivePing oldest = _activePings.Dequeue();
                // This removes every marker on that item, not just this one. Queue entries left
                // for the same item later find the key gone, and RemovePing returns early.
                Instance.RemovePing(oldest.Marker.Container);
            }
        }

        /// <summary>
        /// Takes down the pings on the pinged item; without ping info, the item is the one on the
        /// given transform.
        /// </summary>
        public static void Unping(PingTargetInfo info, Transform pinged)
        {
            if (Instance == null)
                return;

            // Uses the ping info's item first, then a PingableItem on the transform, otherwise
            // null, which RemovePing ignores.
            PingableItem item = info != null ? info.Item : pinged != null ? pinged.GetComponent<PingableItem>() : null;
            Instance.RemovePing(item);
        }

        public static void ClearAllActivePings()
        {
            while (_activePings.Count > 0)
            {
                ActivePing oldest = _activePings.Dequeue();
                Instance.RemovePing(oldest.Marker.Container);
            }
            _activePings.Clear();
        }

        public PingMarkerData CreateMarker(PingDefinition pingDefinition, PingTargetInfo pingTargetInfo)
        {
            // Each marker gets its own GameObject, which RemovePing destroys along with the
            // marker.
            GameObject go = new GameObject();
            go.name = "PingMarker";

            PingMarkerData markerData = go.AddComponent<PingMarkerData>();

            markerData.Initialize(markerData, pingDefinition, pingTargetInfo);

            return markerData;
        }

        public void RemovePing(PingableItem o)
        {
            // A null or unpinged item is a no-op, so repeated removals are harmless.
            if (o == null || !pings.ContainsKey(o)) return;

            foreach (PingMarkerData marker in pings[o])
            {
                // Listeners receive the marker before it is disposed and its GameObject destroyed.
                OnPingRemoved?.Invoke(marker);
                marker.Dispose();
                Destroy(marker.gameObject);
            }

            pings.Remove(o);
            Debug.Log($"Removed Ping for Container {o.container.gameObject.name}");
        }

        public void Awake()
        {
            // The most recently awakened component becomes the one every static helper uses.
            Instance = this;
        }

        public void Update()
        {
            CheckMarkerTimeout();
        }

        public void OnDestroy()
        {
            foreach(var ping in pings.Values)
            {
                foreach(PingMarkerData data in ping)
                {
                    Destroy(data);
                }
            }
            pings.Clear();
            _activePings.Clear();
        }

        public void SharePing(PingDefinition pingDefinition, PingTargetInfo pingTargetInfo)
        {
            Debug.Log($"Call RPC SharedPing {photonView.ViewID} {pingTargetInfo.Item.Parent.photonView.ViewID}");

            // This copy of the target info is what the offline path uses.
            PingTargetInfo info = new PingTargetInfo { Item = pingTargetInfo.Item, PingDefinitionIndex = pingTargetInfo.PingDefinitionIndex, Position = pingTargetInfo.Position };
            if (PhotonNetwork.InRoom)
            {
                // The send runs through GameplayLoader.PostLoad. Because the item itself cannot
                // cross the network, the RPC carries the collection's view id, the item's index in
                // that collection, the definition index and the position.
                GameplayLoader.Instance.PostLoad(() => 
                {
                    photonView.RPC(nameof(SharedPing), RpcTarget.All, pingTargetInfo.Item.Parent.photonView.ViewID, pingTargetInfo.Item.Parent.items.IndexOf(pingTargetInfo.Item), pingTargetInfo.PingDefinitionIndex, pingTargetInfo.Position);
                });
            }
            else
            {
                // Outside a room, the marker is added on this client only, and no log entry is
                // written.
                SharePing(info);
            }
        }

        public void SharePing(PingTargetInfo pingTargetInfo)
        {
            PingMarkerData marker = CreateMarker(pingTargetInfo.Item.PingDefinitons[pingTargetInfo.PingDefinitionIndex], pingTargetInfo);
            // The start time is stamped here so that CheckMarkerTimeout can expire the marker.
            _activePings.Enqueue(new ActivePing { Marker = marker, StartTime = Time.time });

            OnPingAdded?.Invoke(marker);

            // The first ping on an item creates its list; later pings append to it.
            if (pings.ContainsKey(pingTargetInfo.Item))
            {
                pings[pingTargetInfo.Item].Add(marker);
            }
            else
            {
                pings.Add(pingTargetInfo.Item, new List<PingMarkerData> { marker });
            }
        }

        [PunRPC]
        public void SharedPing(int targetPhotonView, int pingableComponentIndex, int pingDefinitionIndex, Vector3 localPosition, PhotonMessageInfo info)
        {
            Debug.Log("[Ping] RPC SharedPing");

            // A view id that no longer exists, or whose object lacks a collection, gives null,
            // which is logged and dropped.
            PingableItemCollection targetPingableItemCollection = PhotonView.Find(targetPhotonView)?.gameObject.GetComponent<PingableItemCollection>();

            if (targetPingableItemCollection == null)
            {
                Debug.LogError($"Could not find PingableItemCollection with ViewId {targetPhotonView}");
                return;
            }

            PingableItem item = targetPingableItemCollection.GetItem(pingableComponentIndex);

            if (item == null)
            {
                Debug.LogError("No ping item found at index " + pingableComponentIndex);
                return;
            }

            // ElementAtOrDefault gives null for an out-of-range index instead of throwing, so the
            // null check below catches bad indices.
            PingDefinition pingDefinition = item.PingDefinitons.ElementAtOrDefault(pingDefinitionIndex);

            if (pingDefinition == null)
            {
                Debug.LogError("No ping definition found at index " + pingDefinitionIndex);
                return;
            }

            PingTargetInfo pingTargetInfo = new PingTargetInfo() { Item = item, PingDefinitionIndex = pingDefinitionIndex, Position = localPosition };

            SharePing(pingTargetInfo);

            // Every receiving client writes a log entry that names the sender.
            logger.SendLog(info.Sender, pingTargetInfo, pingDefinition);
        }

        public partial class PingTargetInfo
        {
            public PingableItem Item;
            public int PingDefinitionIndex;
            /// <summary>
            /// Passed unchanged through the RPC as localPosition.
            /// </summary>
            public Vector3 Position;
        }

        public class ActivePing
        {
            public PingMarkerData Marker;
            /// <summary>
            /// Time.time at creation, which CheckMarkerTimeout compares against
            /// PING_TIMEOUT_SECONDS.
            /// </summary>
            public float StartTime;
        }
    }
}
