using UnityEngine;

namespace SYSALIN.Space
{
    public partial class Swarm
    {
        [SerializeField]
        public float threatLevel = 1f;

        /// <summary>
        /// Set to fix the seed; 0 takes the swarm's network view id, which every client shares.
        /// </summary>
        [SerializeField]
        public int seed;

        public GameObject VisibleRoot => gameObject;

        public int Seed => seed != 0 ? seed : (photonView != null ? photonView.ViewID : 0);

        public float ThreatLevel => threatLevel;
    }
}
