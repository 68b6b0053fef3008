using System;
using System.Collections.Generic;
using SYSALIN.Space;

namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// What a wave spawned, as the WavesSpawnManager records it when it spawns the wave: one entry
    /// per spawned craft, with the sector it spawned in.
    /// </summary>
    [Serializable]
    public class WaveData
    {
        /// <summary>
        /// One spawned craft: its sector and the references to it (name, network view id, object).
        /// </summary>
        public class SpawnData
        {
            public GameSessionSector sector;
            public List<(string name, int viewId, OrbitObject orbitObject)> objectReferences = new List<(string, int, OrbitObject)>();
        }

        [NonSerialized]
        public List<SpawnData> spawnData = new List<SpawnData>();

        /// <summary>
        /// Records the craft of this wave's latest spawn in the sector they spawned in.
        /// </summary>
        public void RecordSpawns(GameSessionSector sector, IEnumerable<OrbitObject> spawned)
        {
            spawnData ??= new List<SpawnData>();
            spawnData.Clear();
            foreach (var orbitObject in spawned)
            {
                var entry = new SpawnData { sector = sector };
                var view = orbitObject.GetComponent<Photon.Pun.PhotonView>();
                entry.objectReferences.Add((orbitObject.name, view != null ? view.ViewID : 0, orbitObject));
                spawnData.Add(entry);
            }
        }
    }

    public partial class WaveCollectionData
    {
        public partial class Wave : WaveData
        {
        }
    }
}
