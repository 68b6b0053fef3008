using UnityEngine;

namespace Gameplay.Location
{
    /// <summary>
    /// A wormhole to another solar system; it opens with the star system it leads to, so it shares
    /// the star system status.
    /// </summary>
    public class SolarSystemWormhole : MonoBehaviour
    {
        public StarSystemState Status = new StarSystemState();
    }
}
