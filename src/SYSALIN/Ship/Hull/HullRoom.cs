using SYSALIN.Graphics;
using UnityEngine;

namespace SYSALIN.Ship.Hull
{
    /// <summary>
    /// A room of the ship's hull; the objects inside it sit below it, and it names the occlusion
    /// zone it belongs to.
    /// </summary>
    public class HullRoom : MonoBehaviour
    {
        [SerializeField]
        public OcclusionZoneType occlusionZone;

        public OcclusionZoneType OcclusionZone => occlusionZone;
    }
}
