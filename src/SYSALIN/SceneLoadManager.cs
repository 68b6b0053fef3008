using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace SYSALIN
{
    /// <summary>
    /// The active scene by name, and listeners told when a scene has loaded and when the active
    /// scene changes.
    /// </summary>
    public static class SceneLoadManager
    {
        public static string CurrentScene => SceneManager.GetActiveScene().name;

        /// <summary>
        /// Either listener may be null.
        /// </summary>
        public static void AddSceneLoadListener(UnityAction<Scene, LoadSceneMode> onSceneLoaded, UnityAction<Scene, Scene> onSceneChanged)
        {
            if (onSceneLoaded != null)
            {
                SceneManager.sceneLoaded += onSceneLoaded;
            }

            if (onSceneChanged != null)
            {
                SceneManager.activeSceneChanged += onSceneChanged;
            }
        }

        public static void RemoveSceneLoadListener(UnityAction<Scene, LoadSceneMode> onSceneLoaded, UnityAction<Scene, Scene> onSceneChanged)
        {
            if (onSceneLoaded != null)
            {
                SceneManager.sceneLoaded -= onSceneLoaded;
            }

            if (onSceneChanged != null)
            {
                SceneManager.activeSceneChanged -= onSceneChanged;
            }
        }
    }
}
