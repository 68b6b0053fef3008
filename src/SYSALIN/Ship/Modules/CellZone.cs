using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A zone of the ship's interior, with the light sources its power feeds.
    /// </summary>
    public class CellZone : MonoBehaviour
    {
        public PowerLightSources powerLightSources;
    }
}
