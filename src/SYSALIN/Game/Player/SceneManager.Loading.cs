using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace SYSALIN.Game.Player
{
    public partial class SceneManager
    {
        /// <summary>
        /// Raised with the scene that became the active one.
        /// </summary>
        public static readonly UnityEvent<Scene> OnCurrentSceneChanged = new UnityEvent<Scene>();

        private static bool _listening;

        /// <summary>
        /// Loads the scene of that build index in place of the loaded ones.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (!_listening)
            {
                _listening = true;
                UnityEngine.SceneManagement.SceneManager.activeSceneChanged += (previous, next) => OnCurrentSceneChanged.Invoke(next);
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(sceneBuildIndex);
        }
    }
}
