using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    /// <summary>
    /// Builds a theme's objects in the scene at once: a root named after the theme, the sector
    /// object parent under it, and the theme's prefabs under that.
    /// </summary>
    public static class FirmEnvironmentTheme
    {
        /// <summary>
        /// A new root under the parent (at the scene's top without one) holding the theme's
        /// prefabs; with no theme, an empty root.
        /// </summary>
        public static EnvironmentHandle InstantiateGameObjects(EnvironmentTheme theme, Transform parent)
        {
            var root = new GameObject(theme != null ? EnvironmentFactory.InstanceName(theme) : EnvironmentFactory.ENV_PARENT_NAME);
            if (parent != null)
            {
                root.transform.SetParent(parent, false);
            }

            var handle = new EnvironmentHandle { SourceTheme = theme, _parentParent = root };
            handle.SectorObjectParent = new GameObject(root.name + "_Sector");
            if (theme == null)
            {
                return handle;
            }

            Transform objectParent = handle.SectorObjectParent.transform;
            if (theme.Prefabs != null)
            {
                foreach (var prefab in theme.Prefabs)
                {
                    if (prefab != null)
                    {
                        GameObject.Instantiate(prefab, objectParent);
                    }
                }
            }
            EnvironmentFactory.AddThemePrefabs(theme, objectParent);
            EnvironmentFactory.AddVolumeProfiles(theme, objectParent);
            return handle;
        }
    }
}
