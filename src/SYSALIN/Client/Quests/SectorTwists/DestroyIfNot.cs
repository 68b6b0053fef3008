using System;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// Holds the asset guid an object was spawned for and the network time of its next event; an
    /// object spawned without a guid is destroyed at start.
    /// </summary>
    public class DestroyIfNot : MonoBehaviour
    {
        [Serializable]
        public class TimedGuid
        {
            public GUIDUnion guid;

            /// <summary>
            /// Network time (PhotonNetwork.Time) of the next event.
            /// </summary>
            public double timestamp;
        }

        [SerializeField] public TimedGuid comparisonGuid = new TimedGuid();

        public void Start()
        {
            if (comparisonGuid == null || comparisonGuid.guid.IsUnassigned())
            {
                Destroy(gameObject);
            }
        }
    }
}
