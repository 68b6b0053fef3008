using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace Code.Gameplay
{
    /// <summary>
    /// A space station of the solar system, standing in a sector of the run, with the faction
    /// holding it.
    /// </summary>
    public class SpaceStationComponent : MonoBehaviour
    {
        /// <summary>
        /// The sector the station is the sole station of.
        /// </summary>
        [System.Serializable]
        public class SoleSectorProperty
        {
            public GameSessionSector Sector;
        }

        public SoleSectorProperty _soleSectorProperty = new SoleSectorProperty();

        public Faction Faction;

        /// <summary>
        /// Set on an endless run's station whose sector leads into a newly generated system.
        /// </summary>
        public bool EndlessGenetation;

        public GameSessionSector Sector => _soleSectorProperty.Sector;

        public void OnEnable()
        {
            SolarSystemComponent.ForSoleStation.Add(this);
        }

        public void OnDisable()
        {
            SolarSystemComponent.ForSoleStation.Remove(this);
        }
    }

    /// <summary>
    /// The solar system's own objects in the scene.
    /// </summary>
    public static class SolarSystemComponent
    {
        /// <summary>
        /// The enabled stations that are the sole station of their sector.
        /// </summary>
        public static readonly List<SpaceStationComponent> ForSoleStation = new List<SpaceStationComponent>();
    }
}
