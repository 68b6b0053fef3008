using Gameplay.Factory;
using ResourceAssets;
using UnityEngine.SceneManagement;

namespace Gameplay.Factory
{
    /// <summary>
    /// Finds what a scene knows of a carryable item by its asset guid.
    /// </summary>
    public static class SceneObjectExtensions
    {
        /// <summary>
        /// The first item info in the scene (inactive objects included) with that guid; null when
        /// the scene has none.
        /// </summary>
        public static CarryableObjectInfo FindObject(this Scene scene, GUIDUnion guid)
        {
            foreach (var root in scene.GetRootGameObjects())
            {
                foreach (var info in root.GetComponentsInChildren<CarryableObjectInfo>(true))
                {
                    if (info.Guid == guid)
                    {
                        return info;
                    }
                }
            }

            return null;
        }
    }
}
