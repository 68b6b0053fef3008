/*
 * Completes when every ship spawned for one wave has been destroyed. Run collects the first object
 * reference of each spawn entry into waveShips and also groups them by scene name. It then
 * subscribes to Destroyed_WithSector for ships whose scene matches an active sector. Each
 * destruction removes the ship from waveShips and re-runs CheckCompletionState, which passes
 * HasDestroyedAll to Validate.
 */
using SYSALIN.Game.Scenarios;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    [Serializable]
    public class WaveDestroyed : MissionBehaviour
    {
        [SerializeField]
        public WaveCollectionData waves;

        [SerializeField]
        public int waveIndex;

        public List<OrbitObject> waveShips;

        public override void Run()
        {
            // waveIndex must be a valid index into waves.waves. The default check only skips an
            // empty entry, and in that case waveShips is not reset.
            if (waves.waves[waveIndex] != default)
            {

                waveShips = new List<OrbitObject>();

                WaveData waveData = waves.waves[waveIndex];
                Dictionary<string, List<OrbitObject>> sectors = new Dictionary<string, List<OrbitObject>>();

                for (int i = 0; i < waveData.spawnData.Count; ++i)
                {
                    // Groups the spawned objects by their sector's scene name so that the matching
                    // active sectors can be found below.
                    if (sectors.TryGetValue(waveData.spawnData[i].sector.sceneName, out List<OrbitObject> sectorSpawns) == false)
                    {
                        sectorSpawns = new List<OrbitObject>();
                        sectors.Add(waveData.spawnData[i].sector.sceneName, sectorSpawns);
                    }

                    // Only the first object reference of each spawn entry is tracked. Any further
                    // objects in that entry do not count toward completion.
                    sectorSpawns.Add(waveData.spawnData[i].objectReferences[0].Item3);
                    waveShips.Add(waveData.spawnData[i].objectReferences[0].Item3);
                }


                foreach (Sector sector in SectorManager.ActiveSectors)
                {
                    // Only ships whose scene name matches an active sector's name get the
                    // destruction handler. Ships in other sectors remain in waveShips but are
                    // never removed by it.
                    if (sectors.TryGetValue(sector.SectorName, out List<OrbitObject> sectorSpawns))
                    {
                        for (int i = 0; i < sectorSpawns.Count; ++i)
                        {
                            sectorSpawns[i].Destroyed_WithSector += OnSpaceObjectDestroyed;
                        }
                    }
                }
            }
        }

        public void OnSpaceObjectDestroyed(IOrbitObject obj, GameSessionSector sector)
        {
            // Remove drops one occurrence, so an object listed twice needs two destruction events
            // before the wave counts as cleared.
            if (waveShips.Contains((OrbitObject)obj))
            {
                waveShips.Remove((OrbitObject)obj);
            }

            CheckCompletionState();
        }

        public override void CheckCompletionState()
        {
            Validate(MissionResultFlags.Completed, HasDestroyedAll());
        }

        public bool HasDestroyedAll()
        {
            // True only once every tracked ship has been removed from waveShips.
            return waveShips.Count <= 0;
        }
    }
}
