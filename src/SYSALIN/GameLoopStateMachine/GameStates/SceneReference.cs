using System;
using RSG;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SYSALIN.GameLoopStateMachine.GameStates
{
    /// <summary>
    /// The scene that a <see cref="SceneLoaderDefinition"/> names, loaded and unloaded through the SceneManager.
    /// </summary>
    public class SceneReference
    {
        public SceneReference(string sceneName)
        {
            SceneName = sceneName;
        }

        public string SceneName { get; }

        public SceneLoadTask LoadSceneAsync(LoadSceneParameters parameters)
        {
            var task = new SceneLoadTask();
            var operation = SceneManager.LoadSceneAsync(SceneName, parameters);
            operation.completed += done =>
            {
                var scene = SceneManager.GetSceneByName(SceneName);
                task.Complete(new SceneLoadResult { successful = scene.isLoaded }, done, scene);
            };
            return task;
        }

        /// <summary>
        /// Resolves true once a loaded copy of the scene is unloaded, false at once when none is loaded.
        /// </summary>
        public IPromise<bool> UnLoadSceneAsync()
        {
            var promise = new Promise<bool>();
            var scene = SceneManager.GetSceneByName(SceneName);
            var operation = scene.isLoaded ? SceneManager.UnloadSceneAsync(scene) : null;
            if (operation == null)
            {
                promise.Resolve(false);
            }
            else
            {
                operation.completed += done => promise.Resolve(true);
            }
            return promise;
        }
    }

    /// <summary>
    /// Whether a scene load ended with the scene loaded.
    /// </summary>
    public struct SceneLoadResult
    {
        public bool successful;
    }

    /// <summary>
    /// A scene load under way; Completed is raised once it ends.
    /// </summary>
    public class SceneLoadTask
    {
        public event Action<SceneLoadResult, AsyncOperation, Scene> Completed;

        public void Complete(SceneLoadResult result, AsyncOperation operation, Scene scene)
        {
            Completed?.Invoke(result, operation, scene);
        }
    }
}
