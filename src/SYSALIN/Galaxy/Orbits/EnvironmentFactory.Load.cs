using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    public static partial class EnvironmentFactory
    {
        /// <summary>
        /// Instantiates the prefab at the resource path under the parent, or under the root of
        /// that name when no parent is given; null when no prefab is there.
        /// </summary>
        public static GameObject loadAndInstantiate(string rootName, string filepath, GameObject parent)
        {
            var prefab = Resources.Load<GameObject>(filepath);
            if (prefab == null)
            {
                Debug.LogWarning("Could not load theme prefab from filepath: " + filepath);
                return null;
            }

            Transform parentTransform = parent != null ? parent.transform : FindOrCreateGameObject(rootName).transform;
            return GameObject.Instantiate(prefab, parentTransform);
        }
    }
}
