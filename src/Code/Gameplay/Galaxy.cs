/*
 * Galaxy asset holding its star clusters. On validation it removes null solar systems from each
 * cluster, and null sectors from each solar system that remains.
 */
using System.Collections.Generic;
using SYSALIN.Ship;
using SYSALIN.Ship.Hull;
using Code.Client.Ship.Actor;
using Code.Utilities;
using DG.DemiLib;
using Gameplay.Atmosphere;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;

namespace Code.Gameplay
{
    [CreateAssetMenu(menuName = "CG/Galaxy/Galaxy", order = 0)]
    public class Galaxy : UniverseLocation
    {
        public List<StarCluster> StarClusters;

        public void OnValidate()
        {
            foreach (var starCluster in StarClusters)
            {
                var solarSystems = starCluster.SolarSystems;
                // The loop runs backwards so that RemoveAt does not shift entries still waiting to
                // be visited; a forward loop would skip the element after each removal.
                for (var i = solarSystems.Count - 1; i >= 0; i--)
                {
                    if (solarSystems[i] == null)
                    {
                        solarSystems.RemoveAt(i);
                        // After RemoveAt, index i holds an already visited system or lies past the
                        // end, so it must not be read again.
                        continue;
                    }

                    var sectors = solarSystems[i].Sectors;
                    for (var j = sectors.Count - 1; j >= 0; j--)
                    {
                        if (sectors[j] == null) sectors.RemoveAt(j);
                    }
                }
            }
        }
    }
}
