using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Space;
using Gameplay.Defects;
using Opsive.Shared.Utility;
using Photon.Pun;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI.Ping
{
    /// <summary>
    /// The PhotonView's ViewID is what remote clients use to find this collection before indexing
    /// into items.
    /// </summary>
    [RequireComponent(typeof(PhotonView))]
    public class PingableItemCollection : MonoBehaviour
    {
        [SerializeField] public List<PingableItem> items;
        public PhotonView photonView;
        public OrbitObject orbit;

        /// <summary>
        /// The ping last put on one of the items, so an item can take it off again.
        /// </summary>
        public PingComponent.PingTargetInfo pingInfo;

        public PhotonView PhotonView => photonView;
        public OrbitObject Orbit => orbit;

        public void Awake()
        {
        }

        public void Start()
        {
        }

        /// <summary>
        /// Callers treat null as "no such item" and abort the ping.
        /// </summary>
        public PingableItem GetItem(int index)
        {
            // The index arrives over the network from another client, so an out-of-range value is
            // logged and yields null instead of throwing.
            if (index >= 0 && index < items.Count) return items[index];
            Debug.LogWarning($"Could not find item (index) from (item count) in {gameObject.name}", gameObject);
            return null;
        }

        /// <summary>
        /// Removes Items from List that have no more clear conditions left
        /// </summary>
        /// <param name="item"></param>
        public void RemovePingablePart(PingableItem item)
        {
            // Removing an item shifts every later index, so any ping in flight that was built from
            // an IndexOf result can then resolve to a different item.
            items.Remove(item);
        }

        public void AddPingableItem(PingableItem pingableItem)
        {
            items.Add(pingableItem);
        }
    }
}
