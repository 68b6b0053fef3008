using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// Marks an orbit object as a planet.
    /// </summary>
    public class PlanetLogic : MonoBehaviour
    {
    }
}
