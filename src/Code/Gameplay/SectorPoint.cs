/*
 * A named point type whose actual positions come from a session sector's randomized point list.
 * Each query filters that list down to the references that point at this asset.
 */
using System.Collections.Generic;
using System.Linq;
using DG.DemiLib;
using UnityEngine;

namespace Code.Gameplay
{
    [CreateAssetMenu(menuName = "CG/Galaxy/SectorPoint", order = 4)]
    public partial class SectorPoint : ScriptableObject
    {
        public Vector3 GetRandomSectorPointPosition(GameSessionSector sessionSector)
        {
            var filtered = sessionSector.randomizedSectorPoints.Where(p => p.sectorPoint == this).ToList();
            // With no match this returns Vector3.zero, so use HasSectorPointPosition to tell a
            // missing point from one at the origin. The integer Random.Range excludes its max, so
            // any match can be picked.
            return filtered.Count <= 0 ? Vector3.zero : filtered[Random.Range(0, filtered.Count)].position;
        }

        public bool HasSectorPointPosition(GameSessionSector sessionSector)
        {
            var filtered = sessionSector.randomizedSectorPoints.Where(p => p.sectorPoint == this).ToList();
            return filtered.Count > 0;
        }

        public List<Sector.SectorPointReference> GetAllSectorPointReferences(GameSessionSector sessionSector)
        {
            return sessionSector.randomizedSectorPoints.Where(p => p.sectorPoint == this).ToList();
        }

        public override string ToString()
        {
            // Returns the asset name, which makes points readable in logs.
            return this.name;
        }
    }
}
