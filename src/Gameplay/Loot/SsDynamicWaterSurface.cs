using System;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// The surface of a solar system's scene; it carries the solar system's source data, from
    /// which loot locations read the system's tags.
    /// </summary>
    public class SsDynamicWaterSurface : MonoBehaviour
    {
        public SolarSystemSourceData sourceOnlySolarSystemData = new SolarSystemSourceData();
    }

    /// <summary>
    /// The solar system data a scene was made from.
    /// </summary>
    [Serializable]
    public class SolarSystemSourceData
    {
        public ResourceAssets.TypedAssetRef<SolarSystemDataContainer> solarSystemDataContainer = new ResourceAssets.TypedAssetRef<SolarSystemDataContainer>();
    }
}
