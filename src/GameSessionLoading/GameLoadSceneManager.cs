using SYSALIN.Ship;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game session's scene beside the open ones and unloads it again; AssetLoadScene's
/// listeners hear when either has completed. While it is loaded, this client's GameSessionScene
/// stands in the local scene registry.
/// </summary>
public class GameLoadSceneManager
{
    public const string GameSessionSceneName = "GameSession";

    public bool IsGameSessionSceneLoaded { get; private set; }

    public AsyncOperation LoadGameSessionScene()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(GameSessionSceneName, LoadSceneMode.Additive);
        IsGameSessionSceneLoaded = true;
        NetworkManager.LocalSceneRegistry.Register(new GameSessionScene());
        operation.completed += AssetLoadScene.GetComponent().NotifySceneLoaded;
        return operation;
    }

    /// <summary>
    /// Null when the scene is not loaded.
    /// </summary>
    public AsyncOperation UnloadGameSessionScene()
    {
        if (!IsGameSessionSceneLoaded)
        {
            return null;
        }

        AsyncOperation operation = SceneManager.UnloadSceneAsync(GameSessionSceneName);
        IsGameSessionSceneLoaded = false;
        NetworkManager.LocalSceneRegistry.Unregister<GameSessionScene>();
        if (operation != null)
        {
            operation.completed += AssetLoadScene.GetComponent().NotifySceneUnloaded;
        }
        return operation;
    }
}
