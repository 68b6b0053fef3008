using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Space
{
    public partial class OrbitObject
    {
        /// <summary>
        /// The group the object belongs to; spawned units take their owner's group.
        /// </summary>
        [System.NonSerialized]
        public object group;

        /// <summary>
        /// Resource keys tagged onto the object at runtime (e.g. the spawner that made it).
        /// </summary>
        [System.NonSerialized]
        public List<ScriptableObjectRef> objectResourceKeys = new List<ScriptableObjectRef>();
    }
}
