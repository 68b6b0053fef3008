using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SYSALIN
{
    /// <summary>
    /// Where scene objects built from resource assets come from and go back to: the type of the
    /// asset loaded under a name, and the instances handed back when they are destroyed.
    /// </summary>
    public static class AssetService
    {
        public static readonly List<AbstractCloneStarObject> ReturnedInstances = new List<AbstractCloneStarObject>();

        public static Type GetActualResourceType(string name)
        {
            return string.IsNullOrEmpty(name) ? null : Resources.Load(name)?.GetType();
        }

        public static void ReturnInstancedAsset(AbstractCloneStarObject instance)
        {
            if (instance != null && !ReturnedInstances.Contains(instance))
                ReturnedInstances.Add(instance);
        }
    }
}
