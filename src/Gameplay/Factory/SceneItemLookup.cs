using UnityEngine.SceneManagement;

namespace Gameplay.Factory
{
    /// <summary>
    /// Looks carryable items up in a scene by their GUID.
    /// </summary>
    public static class SceneItemLookup
    {
        /// <summary>
        /// The scene's info of the item with the GUID, or null when the scene has none.
        /// </summary>
        public static CarryableObjectInfo FindObject(this Scene scene, GUIDUnion guid)
        {
            foreach (var root in scene.GetRootGameObjects())
            {
                foreach (var info in root.GetComponentsInChildren<CarryableObjectInfo>(true))
                {
                    if (info.Guid == guid)
                        return info;
                }
            }

            return null;
        }
    }
}
