using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// What the creature swarms share on this client: the orbit objects received over the
    /// network per star, and the swarm positions already hooked to their sector's destroy notice.
    /// </summary>
    public class CreaturesManager
    {
        public static CreaturesManager Instance { get; } = new CreaturesManager();

        public readonly Dictionary<int, List<OrbitObject>> PhotonReceievedOrbitObjects = new Dictionary<int, List<OrbitObject>>();

        public readonly HashSet<Vector3> SwarmDestroyedListenersFirstTime = new HashSet<Vector3>();
    }
}
