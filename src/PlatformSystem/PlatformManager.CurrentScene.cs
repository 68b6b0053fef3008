using UnityEngine.SceneManagement;

namespace PlatformSystem
{
    public partial class PlatformManager
    {
        public readonly PlatformScene _currentScene = new PlatformScene();

        /// <summary>
        /// The scene the game is in; its InService holds the active scene's name.
        /// </summary>
        public PlatformScene CurrentScene
        {
            get
            {
                _currentScene.InService.Value = SceneManager.GetActiveScene().name;
                return _currentScene;
            }
        }
    }

    /// <summary>
    /// A scene as the platform reports it: the name of the scene in service.
    /// </summary>
    public class PlatformScene
    {
        public readonly EventVariable<string> InService = new EventVariable<string>();
    }
}
