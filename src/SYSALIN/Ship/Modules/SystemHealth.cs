using System.Linq;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The health of a ship's systems as a whole; its temperature is that of its hottest module.
    /// </summary>
    public class SystemHealth : MonoBehaviour
    {
        /// <summary>
        /// The highest heat among the ship's modules; 0 while none has taken any.
        /// </summary>
        public float Temperature => GetComponentsInChildren<Heat>().Select(heat => heat.Total).DefaultIfEmpty(0f).Max();
    }
}
