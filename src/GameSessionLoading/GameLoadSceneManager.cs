using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads the game session's scene beside the open ones and unloads it again; AssetLoadScene's
/// listeners hear when either has completed.
/// </summary>
public class GameLoadSceneManager
{
    public const string GameSessionSceneName = "GameSession";

    public bool IsGameSessionSceneLoaded { get; private set; }

    public AsyncOperation LoadGameSessionScene()
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(GameSessionSceneName, LoadSceneMode.Additive);
        IsGameSessionSceneLoaded = true;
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
        if (operation != null)
        {
            operation.completed += AssetLoadScene.GetComponent().NotifySceneUnloaded;
        }
        return operation;
    }
}
