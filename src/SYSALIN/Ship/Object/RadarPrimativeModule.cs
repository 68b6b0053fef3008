using UnityEngine;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Marks the radar primitive shown on a module upgrader while it is carried; the upgrader
    /// destroys it once its modules are placed.
    /// </summary>
    public class RadarPrimativeModule : MonoBehaviour
    {
    }
}
