using System;
using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// Finds the one container of a kind: the enabled one, or a new empty one.
    /// </summary>
    public static class ResourceSingleton
    {
        public static T GetContainer<T>() where T : ResourceAssetContainerBase
        {
            foreach (ResourceAssetContainerBase container in ResourceAssetContainerBase.LoadedContainers)
            {
                if (container is T found)
                {
                    return found;
                }
            }

            return ScriptableObject.CreateInstance(typeof(T)) as T;
        }
    }
}
