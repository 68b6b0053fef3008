using UnityEngine;

namespace SYSALIN.Space
{
    public partial class DestroyableComponent
    {
        /// <summary>
        /// The spawned object this part is; null once it is destroyed.
        /// </summary>
        public GameObject PrefabInstance => this != null && !isDestroyed ? gameObject : null;
    }
}
