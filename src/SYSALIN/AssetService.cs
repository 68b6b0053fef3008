using System.Collections.Generic;

namespace SYSALIN
{
    /// <summary>
    /// Keeps track of the asset instances that scene objects hand back when they are destroyed
    /// without having been spawned through Photon at runtime.
    /// </summary>
    public static class AssetService
    {
        public static readonly List<AbstractCloneStarObject> returnedInstances = new List<AbstractCloneStarObject>();

        /// <summary>
        /// Takes back an instance of an asset; a second return of the same instance is ignored.
        /// </summary>
        public static void ReturnInstancedAsset(AbstractCloneStarObject instance)
        {
            if (instance is null || returnedInstances.Contains(instance))
                return;
            returnedInstances.Add(instance);
        }
    }
}
