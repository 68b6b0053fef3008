using UnityEngine;

namespace SYSALIN.Galaxy.Orbits
{
    /// <summary>
    /// The prefabs the galaxy's scenes are built from, by their resource paths.
    /// </summary>
    public static class GalaxyPrefabLibrary
    {
        public static class Entry
        {
            public static readonly GalaxyPrefabReference SunPrefab = new GalaxyPrefabReference("EnvironmentSun", EnvironmentFactory.SUN_RESOURCE_PATH);
        }
    }

    /// <summary>
    /// A prefab by its name and resource path, loaded when asked for.
    /// </summary>
    public class GalaxyPrefabReference
    {
        public string name;
        public string path;

        public GalaxyPrefabReference(string name, string path)
        {
            this.name = name;
            this.path = path;
        }

        /// <summary>
        /// Loads the asset at the path; false when there is none of that type.
        /// </summary>
        public bool TryLoad<T>(out T asset) where T : UnityEngine.Object
        {
            asset = string.IsNullOrEmpty(path) ? null : Resources.Load<T>(path);
            return asset != null;
        }

        /// <summary>
        /// Whether the prefab loads and carries a star controller.
        /// </summary>
        public bool CheckIfThereIsAStarController()
        {
            return TryLoad<GameObject>(out var prefab) && prefab.GetComponent<StarController>() != null;
        }
    }
}
