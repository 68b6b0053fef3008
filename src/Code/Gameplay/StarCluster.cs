/*
 * Star cluster asset with a light-year position, a parent galaxy and its solar systems. Validation
 * removes null entries and accepts an unset list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Code.Gameplay
{
    [CreateAssetMenu(menuName = "CG/Galaxy/StarCluster", order = 1)]
    public class StarCluster : UniverseLocation
    {
        public Vector3 PositionLY;
        public Galaxy ParentGalaxy;
        /// <summary>
        /// The order of this list sets each system's flag bit in the SolarSystem int conversion.
        /// </summary>
        public List<SolarSystem> SolarSystems;

        public void OnValidate()
        {
            if (SolarSystems == null) return;
            SolarSystems.RemoveAll(x => x == null);
        }
    }
}
