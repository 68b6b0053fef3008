using UnityEngine;

namespace ResourceAssets
{
    public partial class GameObjectRef
    {
        public GameObjectRef()
        {
        }

        /// <summary>
        /// A reference to the prefab whose id reads as path (the form Path gives).
        /// </summary>
        public GameObjectRef(string path) : base(new GUIDUnion(path))
        {
        }

        /// <summary>
        /// The prefab's id as text, to send and read back with the string constructor.
        /// </summary>
        public string Path => guid.ToString();

        /// <summary>
        /// A copy of the prefab at its own place, active or not; null while the reference
        /// resolves to none.
        /// </summary>
        public GameObject Instantiate(bool active)
        {
            GameObject prefab = Asset;
            if (prefab == null)
            {
                return null;
            }
            GameObject copy = Object.Instantiate(prefab);
            copy.SetActive(active);
            return copy;
        }
    }
}
