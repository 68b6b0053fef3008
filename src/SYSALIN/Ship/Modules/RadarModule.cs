using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The radar part of a radar cell; switched off (disabled) while the cell sits under a module
    /// upgrader.
    /// </summary>
    public class RadarModule : MonoBehaviour
    {
    }
}
