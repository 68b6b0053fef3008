// Stand-in for the Addressables package (UnityEngine.AddressableAssets): assets by key from the Resources registry; an unknown key fails.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.AddressableAssets.ResourceLocators;
using UnityEngine.ResourceManagement;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace UnityEngine.AddressableAssets.ResourceLocators
{
    /// <summary>Finds the locations of keys.</summary>
    public interface IResourceLocator
    {
        string LocatorId { get; }
    }
}

namespace UnityEngine.AddressableAssets
{
    /// <summary>The error an unknown key fails with.</summary>
    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key, Type type)
            : base($"No Location found for Key={key}, Type={type}")
        {
            Key = key;
            Type = type;
        }

        public object Key { get; }
        public Type Type { get; }
    }

    /// <summary>
    /// Loads assets by key. There is no catalog: a key is a path of the <see cref="Resources"/> registry
    /// (<see cref="Resources.Register"/>); a registered asset loads, an unknown key fails with Status Failed.
    /// Operations are complete when handed out. Scenes load through <see cref="SceneManager"/> by name.
    /// </summary>
    public static class Addressables
    {
        private static readonly ResourceManager s_ResourceManager = new ResourceManager();
        private static readonly Dictionary<GameObject, AsyncOperationHandle<GameObject>> s_Instances = new Dictionary<GameObject, AsyncOperationHandle<GameObject>>();

        static Addressables()
        {
            Engine.Resetting += s_Instances.Clear;
        }

        public static ResourceManager ResourceManager => s_ResourceManager;

        public static string RuntimePath => "Library/com.unity.addressables";

        public static AsyncOperationHandle<IResourceLocator> InitializeAsync() => CompletedOperation.Succeeded<IResourceLocator>(new RegistryLocator());

        /// <summary>
        /// The autoReleaseHandle argument is ignored here. In Addressables, a true value releases
        /// the handle once initialization completes.
        /// </summary>
        public static AsyncOperationHandle<IResourceLocator> InitializeAsync(bool autoReleaseHandle) => InitializeAsync();

        internal static string KeyText(object key)
        {
            switch (key)
            {
                // Here a reference is keyed by its GUID alone, so a set SubObjectName is dropped.
                // Addressables loads a reference by its RuntimeKey instead.
                case AssetReference reference:
                    return reference.AssetGUID;
                case IKeyEvaluator evaluator:
                    return evaluator.RuntimeKey?.ToString();
                default:
                    return key?.ToString();
            }
        }

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            var text = KeyText(key);
            var asset = string.IsNullOrEmpty(text) ? null : Resources.Load(text, typeof(TObject));
            if (asset is TObject typed)
            {
                return CompletedOperation.Succeeded(typed, text);
            }
            var error = new InvalidKeyException(key, typeof(TObject));
            Debug.LogError(error.Message);
            return CompletedOperation.Failed<TObject>(error.Message, text);
        }

        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback)
        {
            var text = KeyText(key);
            var assets = string.IsNullOrEmpty(text) ? new List<TObject>() : Resources.LoadAll(text, typeof(TObject)).OfType<TObject>().ToList();
            if (assets.Count == 0)
            {
                var error = new InvalidKeyException(key, typeof(TObject));
                Debug.LogError(error.Message);
                return CompletedOperation.Failed<IList<TObject>>(error.Message, text);
            }
            foreach (var asset in assets)
            {
                callback?.Invoke(asset);
            }
            return CompletedOperation.Succeeded<IList<TObject>>(assets, text);
        }

        /// <summary>
        /// releaseDependenciesOnFailure is ignored here. In Addressables, a true value releases
        /// whatever had loaded when the operation fails.
        /// </summary>
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback, bool releaseDependenciesOnFailure)
        {
            return LoadAssetsAsync(key, callback);
        }

        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(IEnumerable keys, Action<TObject> callback, MergeMode mode, bool releaseDependenciesOnFailure = true)
        {
            var sets = keys.Cast<object>()
                .Select(k => KeyText(k))
                .Select(k => string.IsNullOrEmpty(k) ? new List<TObject>() : Resources.LoadAll(k, typeof(TObject)).OfType<TObject>().ToList())
                .ToList();
            IEnumerable<TObject> merged;
            switch (mode)
            {
                case MergeMode.Intersection:
                    merged = sets.Count == 0 ? Enumerable.Empty<TObject>() : sets.Skip(1).Aggregate((IEnumerable<TObject>)sets[0], (acc, s) => acc.Intersect(s));
                    break;
                case MergeMode.UseFirst:
                    merged = sets.FirstOrDefault(s => s.Count > 0) ?? new List<TObject>();
                    break;
                default:
                    merged = sets.SelectMany(s => s).Distinct();
                    break;
            }
            var result = merged.ToList();
            if (result.Count == 0)
            {
                return CompletedOperation.Failed<IList<TObject>>("No assets found for the keys");
            }
            foreach (var asset in result)
            {
                callback?.Invoke(asset);
            }
            return CompletedOperation.Succeeded<IList<TObject>>(result);
        }

        /// <summary>
        /// trackHandle is ignored here and every instance is tracked, so ReleaseInstance on the
        /// GameObject always works. In Addressables that works only when trackHandle is true.
        /// </summary>
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null, bool instantiateInWorldSpace = false, bool trackHandle = true)
        {
            var load = LoadAssetAsync<GameObject>(key);
            if (load.Status != AsyncOperationStatus.Succeeded)
            {
                return CompletedOperation.Failed<GameObject>(load.OperationException?.Message, load.DebugName);
            }
            return Track(Object.Instantiate(load.Result, parent, instantiateInWorldSpace));
        }

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Vector3 position, Quaternion rotation, Transform parent = null, bool trackHandle = true)
        {
            var load = LoadAssetAsync<GameObject>(key);
            if (load.Status != AsyncOperationStatus.Succeeded)
            {
                return CompletedOperation.Failed<GameObject>(load.OperationException?.Message, load.DebugName);
            }
            return Track(Object.Instantiate(load.Result, position, rotation, parent));
        }

        private static AsyncOperationHandle<GameObject> Track(GameObject instance)
        {
            var handle = CompletedOperation.Succeeded(instance, instance.name);
            s_Instances[instance] = handle;
            return handle;
        }

        /// <summary>
        /// Only instances made by InstantiateAsync are released here, and any other object is
        /// ignored. Addressables releases the load handle that returned the object.
        /// </summary>
        public static void Release<TObject>(TObject obj)
        {
            if (obj is GameObject go && s_Instances.ContainsKey(go))
            {
                ReleaseInstance(go);
            }
        }

        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) => handle.Release();

        public static void Release(AsyncOperationHandle handle) => handle.Release();

        /// <summary>Destroys an instance made by <see cref="InstantiateAsync(object, Transform, bool, bool)"/>; false for other objects.</summary>
        public static bool ReleaseInstance(GameObject instance)
        {
            if (instance is null || !s_Instances.TryGetValue(instance, out var handle))
            {
                return false;
            }
            s_Instances.Remove(instance);
            handle.Release();
            Object.Destroy(instance);
            return true;
        }

        public static bool ReleaseInstance(AsyncOperationHandle handle)
        {
            return handle.IsValid() && handle.Result is GameObject go && ReleaseInstance(go);
        }

        /// <summary>Loads the scene named by the key through <see cref="SceneManager"/>; the handle is complete once the load is queued.</summary>
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100)
        {
            return LoadSceneAsync(key, new LoadSceneParameters(loadMode), activateOnLoad, priority);
        }

        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneParameters loadSceneParameters, bool activateOnLoad = true, int priority = 100)
        {
            var name = KeyText(key);
            if (string.IsNullOrEmpty(name))
            {
                return CompletedOperation.Failed<SceneInstance>(new InvalidKeyException(key, typeof(SceneInstance)).Message);
            }
            var operation = SceneManager.LoadSceneAsync(name, loadSceneParameters);
            operation.allowSceneActivation = activateOnLoad;
            operation.priority = priority;
            var instance = new SceneInstance(SceneManager.PendingScene(operation), operation);
            // With activateOnLoad false, the handle is complete at once here. In Addressables it
            // completes only when the scene has loaded and is waiting for activation.
            if (!activateOnLoad)
            {
                return CompletedOperation.Succeeded(instance, name);
            }
            return CompleteWith(operation, instance, name);
        }

        /// <summary>A handle that completes with <paramref name="instance"/> when the scene operation finishes.</summary>
        private static AsyncOperationHandle<SceneInstance> CompleteWith(AsyncOperation operation, SceneInstance instance, string name)
        {
            var state = new AsyncOperationState<SceneInstance>(name);
            if (operation == null)
            {
                state.Complete(instance, true, null);
            }
            else
            {
                operation.completed += _ => state.Complete(instance, true, null);
            }
            return new AsyncOperationHandle<SceneInstance>(state);
        }

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(SceneInstance scene, bool autoReleaseHandle = true)
        {
            var operation = scene.Scene.isLoaded ? SceneManager.UnloadSceneAsync(scene.Scene) : null;
            return CompleteWith(operation, new SceneInstance(scene.Scene, operation), scene.Scene.name);
        }

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(AsyncOperationHandle<SceneInstance> handle, bool autoReleaseHandle = true)
        {
            return UnloadSceneAsync(handle.Result, autoReleaseHandle);
        }

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(AsyncOperationHandle handle, bool autoReleaseHandle = true)
        {
            return UnloadSceneAsync(handle.Convert<SceneInstance>(), autoReleaseHandle);
        }

        /// <summary>
        /// This always reports zero bytes here. Addressables reports the size of the remote bundles
        /// the key still needs to download.
        /// </summary>
        public static AsyncOperationHandle<long> GetDownloadSizeAsync(object key) => CompletedOperation.Succeeded(0L);

        /// <summary>
        /// Nothing is downloaded here, autoReleaseHandle is ignored, and the handle succeeds at
        /// once. Addressables fetches the key's remote bundles into the cache.
        /// </summary>
        public static AsyncOperationHandle DownloadDependenciesAsync(object key, bool autoReleaseHandle = false) => CompletedOperation.Succeeded(true);
    }

    /// <summary>The locator handed back by initialization: the Resources registry (there is no catalog).</summary>
    internal sealed class RegistryLocator : IResourceLocator
    {
        public string LocatorId => "Resources";
    }

    /// <summary>How LoadAssetsAsync combines the assets of several keys.</summary>
    public enum MergeMode
    {
        None = 0,
        UseFirst = 0,
        Union = 1,
        Intersection = 2
    }

    /// <summary>Something that evaluates to a runtime key.</summary>
    public interface IKeyEvaluator
    {
        object RuntimeKey { get; }
        bool RuntimeKeyIsValid();
    }

    /// <summary>A serializable reference to an addressable asset by GUID (its key in the registry).</summary>
    [Serializable]
    public class AssetReference : IKeyEvaluator
    {
        [SerializeField] private string m_AssetGUID = string.Empty;
        [SerializeField] private string m_SubObjectName;
        private AsyncOperationHandle m_Operation;

        public AssetReference()
        {
        }

        public AssetReference(string guid)
        {
            m_AssetGUID = guid ?? string.Empty;
        }

        public virtual object RuntimeKey => string.IsNullOrEmpty(m_SubObjectName) ? m_AssetGUID : $"{m_AssetGUID}[{m_SubObjectName}]";

        public virtual string AssetGUID => m_AssetGUID;

        public string SubObjectName
        {
            get => m_SubObjectName;
            set => m_SubObjectName = value;
        }

        public AsyncOperationHandle OperationHandle => m_Operation;

        public bool IsDone => m_Operation.IsDone;

        public virtual Object Asset => m_Operation.IsValid() ? m_Operation.Result as Object : null;

        public bool IsValid() => m_Operation.IsValid();

        public virtual bool RuntimeKeyIsValid() => !string.IsNullOrEmpty(m_AssetGUID);

        public virtual AsyncOperationHandle<TObject> LoadAssetAsync<TObject>()
        {
            if (m_Operation.IsValid())
            {
                throw new Exception($"Attempting to load AssetReference that has already been loaded. Handle is exposed through getter OperationHandle");
            }
            var handle = Addressables.LoadAssetAsync<TObject>(RuntimeKey);
            m_Operation = handle;
            return handle;
        }

        public virtual AsyncOperationHandle<SceneInstance> LoadSceneAsync(LoadSceneMode loadMode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100)
        {
            var handle = Addressables.LoadSceneAsync(RuntimeKey, loadMode, activateOnLoad, priority);
            m_Operation = handle;
            return handle;
        }

        public virtual AsyncOperationHandle<SceneInstance> UnLoadScene()
        {
            var handle = Addressables.UnloadSceneAsync(m_Operation);
            m_Operation = default;
            return handle;
        }

        public virtual AsyncOperationHandle<GameObject> InstantiateAsync(Vector3 position, Quaternion rotation, Transform parent = null)
        {
            return Addressables.InstantiateAsync(RuntimeKey, position, rotation, parent);
        }

        public virtual AsyncOperationHandle<GameObject> InstantiateAsync(Transform parent = null, bool instantiateInWorldSpace = false)
        {
            return Addressables.InstantiateAsync(RuntimeKey, parent, instantiateInWorldSpace);
        }

        public virtual void ReleaseAsset()
        {
            if (m_Operation.IsValid())
            {
                m_Operation.Release();
            }
            m_Operation = default;
        }

        public virtual void ReleaseInstance(GameObject obj) => Addressables.ReleaseInstance(obj);

        public virtual bool ValidateAsset(Object obj) => true;

        public virtual bool ValidateAsset(string path) => true;

        public override string ToString() => $"[{m_AssetGUID}]";
    }

    /// <summary>A reference to an addressable asset of type <typeparamref name="TObject"/>.</summary>
    [Serializable]
    public class AssetReferenceT<TObject> : AssetReference where TObject : Object
    {
        public AssetReferenceT(string guid) : base(guid)
        {
        }

        public virtual AsyncOperationHandle<TObject> LoadAssetAsync() => LoadAssetAsync<TObject>();

        public new TObject Asset => base.Asset as TObject;

        public override bool ValidateAsset(Object obj) => obj is TObject;
    }

    /// <summary>A reference to an addressable prefab.</summary>
    [Serializable]
    public class AssetReferenceGameObject : AssetReferenceT<GameObject>
    {
        public AssetReferenceGameObject(string guid) : base(guid)
        {
        }
    }
}
