using UnityEngine;

namespace UI.Core
{
    /// <summary>
    /// Networked asteroid parts as the UI reads them.
    /// </summary>
    public static class AsteroidNetworking
    {
        /// <summary>
        /// The networked asteroid: the oxygen it holds.
        /// </summary>
        public class AsteroidNetworkingComponent : MonoBehaviour
        {
            [SerializeField] public int OxygenCapacity;
        }
    }
}
