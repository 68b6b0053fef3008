using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// A damageable map object (terrain and the like); Simulated is the simulated entity it stands
    /// for, null for plain terrain.
    /// </summary>
    public class GameObjectMap : MonoBehaviour
    {
        [SerializeField]
        public Ogre _simulated;

        /// <summary>
        /// The simulated entity on this map object (set, or found on it); null when it has none.
        /// </summary>
        public Ogre Simulated
        {
            get
            {
                if (_simulated == null)
                {
                    _simulated = GetComponentInChildren<Ogre>();
                }

                return _simulated;
            }
            set => _simulated = value;
        }
    }

    /// <summary>
    /// A simulated entity carried by a map object; its game object is what friend checks compare.
    /// </summary>
    public class Ogre : MonoBehaviour
    {
    }
}
