using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// A pool of copies of one prefab: spawning reuses an inactive copy while the pool has room
    /// to keep them.
    /// </summary>
    public class ReferencePool : MonoBehaviour
    {
        public int PoolSize = 10;

        public readonly List<Component> pooled = new List<Component>();

        public void Init()
        {
            pooled.Clear();
        }

        /// <summary>
        /// An inactive copy of the prefab from the pool, or a new one, placed and switched on.
        /// </summary>
        public Component Spawn(Component prefab, Vector3 position, Quaternion rotation)
        {
            Component copy = pooled.Find(c => c != null && !c.gameObject.activeSelf && c.name == prefab.name);
            if (copy == null)
            {
                copy = Instantiate(prefab, position, rotation, transform);
                copy.name = prefab.name;
                if (pooled.Count < PoolSize)
                {
                    pooled.Add(copy);
                }
            }
            else
            {
                copy.transform.SetPositionAndRotation(position, rotation);
            }
            copy.gameObject.SetActive(true);
            return copy;
        }
    }
}
