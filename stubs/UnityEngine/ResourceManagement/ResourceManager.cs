// Stand-in for Unity's Resource Manager (UnityEngine.ResourceManagement, .ResourceProviders): completed operations and scene instances.
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement
{
    /// <summary>Creates and releases operations; every operation here is complete when it is handed out.</summary>
    public class ResourceManager
    {
        public AsyncOperationHandle<TObject> CreateCompletedOperation<TObject>(TObject result, string errorMsg)
        {
            return string.IsNullOrEmpty(errorMsg)
                ? CompletedOperation.Succeeded(result)
                : CompletedOperation.Failed<TObject>(errorMsg);
        }

        public AsyncOperationHandle<TObject> CreateCompletedOperationWithException<TObject>(TObject result, Exception exception)
        {
            return exception == null
                ? CompletedOperation.Succeeded(result)
                : CompletedOperation.Failed<TObject>(exception.Message);
        }

        public void Release(AsyncOperationHandle handle) => handle.Release();
    }
}

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    /// <summary>A scene loaded through Addressables.</summary>
    public struct SceneInstance : IEquatable<SceneInstance>
    {
        private AsyncOperation m_Operation;

        internal SceneInstance(SceneManagement.Scene scene, AsyncOperation operation)
        {
            Scene = scene;
            m_Operation = operation;
        }

        public SceneManagement.Scene Scene { get; internal set; }

        /// <summary>Lets a scene loaded without activation finish loading.</summary>
        public AsyncOperation ActivateAsync()
        {
            if (m_Operation != null)
            {
                m_Operation.allowSceneActivation = true;
            }
            return m_Operation;
        }

        public bool Equals(SceneInstance other) => Scene == other.Scene;

        public override bool Equals(object obj) => obj is SceneInstance other && Equals(other);

        public override int GetHashCode() => Scene.GetHashCode();
    }
}
