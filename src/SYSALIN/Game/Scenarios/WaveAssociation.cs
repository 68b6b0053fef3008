using UnityEngine;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Marks a craft with the wave collection and the wave index it was spawned for.
    /// </summary>
    public class WaveAssociation : MonoBehaviour
    {
        public WaveCollectionData waveCollectionData;
        public int waveIndex;
    }
}
