// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes by name and build index. There are no scene files: a load gives an empty scene, or what the code registered for it creates.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>Whether a load replaces the loaded scenes or adds to them.</summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    /// <summary>Whether a scene gets its own physics scene.</summary>
    [Flags]
    public enum LocalPhysicsMode
    {
        None = 0,
        Physics2D = 1,
        Physics3D = 2
    }

    /// <summary>Options of UnloadSceneAsync.</summary>
    [Flags]
    public enum UnloadSceneOptions
    {
        None = 0,
        UnloadAllEmbeddedSceneObjects = 1
    }

    /// <summary>How to load a scene.</summary>
    [Serializable]
    public struct LoadSceneParameters
    {
        public LoadSceneMode loadSceneMode;
        public LocalPhysicsMode localPhysicsMode;

        public LoadSceneParameters(LoadSceneMode mode)
        {
            loadSceneMode = mode;
            localPhysicsMode = LocalPhysicsMode.None;
        }

        public LoadSceneParameters(LoadSceneMode mode, LocalPhysicsMode physicsMode)
        {
            loadSceneMode = mode;
            localPhysicsMode = physicsMode;
        }
    }

    /// <summary>How to create a scene.</summary>
    [Serializable]
    public struct CreateSceneParameters
    {
        public LocalPhysicsMode localPhysicsMode;

        public CreateSceneParameters(LocalPhysicsMode physicsMode)
        {
            localPhysicsMode = physicsMode;
        }
    }

    /// <summary>A handle on a scene; the scene's state lives in <see cref="SceneManager"/>.</summary>
    [Serializable]
    public struct Scene : IEquatable<Scene>
    {
        private readonly int m_Handle;

        internal Scene(int handle)
        {
            m_Handle = handle;
        }

        internal SceneManager.SceneData Data => SceneManager.Find(m_Handle);

        public int handle => m_Handle;

        public string name
        {
            get => Data?.name;
            set
            {
                // Only an invalid scene is refused here; Unity also refuses to rename a scene that
                // has been saved to a path.
                var data = Data ?? throw new InvalidOperationException("Setting a name on an invalid scene is not allowed.");
                data.name = value;
            }
        }

        public string path => Data?.path;
        public int buildIndex => Data?.buildIndex ?? -1;
        public bool isLoaded => Data?.isLoaded ?? false;
        public bool isDirty => false;
        public bool isSubScene => false;
        public int rootCount => GetRootGameObjects().Length;
        internal LocalPhysicsMode localPhysicsMode => Data?.physicsMode ?? LocalPhysicsMode.None;

        public bool IsValid() => Data != null;

        public GameObject[] GetRootGameObjects()
        {
            // Gives an empty array for a scene that is not loaded, where Unity throws an
            // ArgumentException.
            if (!isLoaded)
            {
                return Array.Empty<GameObject>();
            }
            var self = this;
            return Engine.RootGameObjects.Where(go => SceneManager.GetSceneOf(go) == self).ToArray();
        }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            if (rootGameObjects == null)
            {
                throw new ArgumentNullException(nameof(rootGameObjects));
            }
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }

        public bool Equals(Scene other) => m_Handle == other.m_Handle;

        public override bool Equals(object obj) => obj is Scene other && Equals(other);

        public override int GetHashCode() => m_Handle;

        public static bool operator ==(Scene lhs, Scene rhs) => lhs.m_Handle == rhs.m_Handle;

        public static bool operator !=(Scene lhs, Scene rhs) => lhs.m_Handle != rhs.m_Handle;

        public override string ToString() => IsValid() ? name : "<invalid scene>";
    }

    /// <summary>
    /// Loads, unloads and tracks scenes. Loads finish at the end of the frame (LoadScene too, as in the engine);
    /// a Single load destroys the root objects of the loaded scenes except those marked DontDestroyOnLoad and
    /// registered assets. <see cref="RegisterBuildScene"/> and <see cref="RegisterScene"/> say what a scene holds:
    /// the action runs when the scene loads, and the objects it creates belong to that scene.
    /// </summary>
    public static class SceneManager
    {
        private const string k_DontDestroyOnLoadName = "DontDestroyOnLoad";

        internal sealed class SceneData
        {
            public int handle;
            public string name;
            public string path;
            public int buildIndex = -1;
            public bool isLoaded;
            public LocalPhysicsMode physicsMode;
        }

        private sealed class SceneDefinition
        {
            public string name;
            public string path;
            public int buildIndex = -1;
            public Action onLoad;
        }

        private static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        private static readonly List<SceneData> s_Loaded = new List<SceneData>();
        private static readonly Dictionary<int, SceneDefinition> s_BuildScenes = new Dictionary<int, SceneDefinition>();
        private static readonly List<SceneDefinition> s_NamedScenes = new List<SceneDefinition>();
        private static int s_NextHandle = 1;
        private static SceneData s_Active;
        private static SceneData s_DontDestroyOnLoad;

        static SceneManager()
        {
            Engine.Resetting += ResetScenes;
        }

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static int sceneCount
        {
            get
            {
                EnsureActive();
                return s_Loaded.Count;
            }
        }

        public static int loadedSceneCount => sceneCount;

        /// <summary>
        /// Counts up to the highest registered index, gaps included: registering only 0 and 3 gives
        /// 4.
        /// </summary>
        public static int sceneCountInBuildSettings => s_BuildScenes.Count == 0 ? 0 : s_BuildScenes.Keys.Max() + 1;

        // ---- Stand-in registry ----

        /// <summary>
        /// Stand-in entry point: the scene at <paramref name="buildIndex"/> of the build settings is called
        /// <paramref name="name"/>, and loading it runs <paramref name="onLoad"/>, which creates what it holds.
        /// </summary>
        public static void RegisterBuildScene(int buildIndex, string name, Action onLoad = null, string path = null)
        {
            if (buildIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(buildIndex));
            }
            s_BuildScenes[buildIndex] = new SceneDefinition { buildIndex = buildIndex, name = name ?? string.Empty, path = path ?? name ?? string.Empty, onLoad = onLoad };
        }

        /// <summary>Stand-in entry point: a scene outside the build settings (say, an addressable one), loaded by name or path.</summary>
        public static void RegisterScene(string name, Action onLoad = null, string path = null)
        {
            s_NamedScenes.RemoveAll(d => string.Equals(d.name, name, StringComparison.OrdinalIgnoreCase));
            s_NamedScenes.Add(new SceneDefinition { name = name ?? string.Empty, path = path ?? name ?? string.Empty, onLoad = onLoad });
        }

        /// <summary>Stand-in entry point: forgets the registered scenes.</summary>
        public static void ClearRegisteredScenes()
        {
            s_BuildScenes.Clear();
            s_NamedScenes.Clear();
        }

        private static SceneDefinition Definition(string nameOrPath)
        {
            bool Matches(SceneDefinition d) => string.Equals(d.name, nameOrPath, StringComparison.OrdinalIgnoreCase)
                || string.Equals(d.path, nameOrPath, StringComparison.OrdinalIgnoreCase);
            // A name or path that matches no registered scene still yields a definition. Loading
            // it succeeds with an empty scene named after the argument, whereas Unity logs an
            // error and loads nothing for a scene missing from the build settings.
            return s_BuildScenes.Values.OrderBy(d => d.buildIndex).FirstOrDefault(Matches)
                ?? s_NamedScenes.FirstOrDefault(Matches)
                ?? new SceneDefinition { name = nameOrPath ?? string.Empty, path = nameOrPath ?? string.Empty };
        }

        private static SceneDefinition Definition(int buildIndex)
        {
            // An unregistered build index likewise loads an empty, unnamed scene that carries that
            // index, where Unity logs an error and loads nothing.
            return s_BuildScenes.TryGetValue(buildIndex, out var definition)
                ? definition
                : new SceneDefinition { buildIndex = buildIndex, name = string.Empty, path = string.Empty };
        }

        // ---- Lookups ----

        internal static SceneData Find(int handle)
        {
            if (handle == 0)
            {
                return null;
            }
            return s_Scenes.TryGetValue(handle, out var data) ? data : null;
        }

        private static Scene ToScene(SceneData data) => data == null ? default : new Scene(data.handle);

        /// <summary>The scene holding <paramref name="gameObject"/> (its root's scene); the default scene for a registered asset.</summary>
        internal static Scene GetSceneOf(GameObject gameObject)
        {
            if (gameObject is null)
            {
                return default;
            }
            var root = gameObject.transform.root.gameObject;
            if (Resources.IsRegisteredAsset(root))
            {
                return default;
            }
            if (root.m_DontDestroyOnLoad)
            {
                return ToScene(DontDestroyOnLoadScene());
            }
            var data = Find(root.m_SceneHandle);
            return ToScene(data != null && data.isLoaded ? data : EnsureActive());
        }

        private static SceneData DontDestroyOnLoadScene()
        {
            if (s_DontDestroyOnLoad == null)
            {
                s_DontDestroyOnLoad = NewScene(k_DontDestroyOnLoadName, string.Empty, -1);
                s_DontDestroyOnLoad.isLoaded = true;
            }
            return s_DontDestroyOnLoad;
        }

        private static SceneData NewScene(string name, string path, int buildIndex)
        {
            var data = new SceneData { handle = s_NextHandle++, name = name, path = path, buildIndex = buildIndex };
            s_Scenes[data.handle] = data;
            return data;
        }

        /// <summary>Before any load, the active scene is the build settings' first scene (unnamed when none is registered).</summary>
        private static SceneData EnsureActive()
        {
            if (s_Active == null)
            {
                var first = s_BuildScenes.TryGetValue(0, out var definition) ? definition : null;
                s_Active = NewScene(first?.name ?? string.Empty, first?.path ?? string.Empty, first != null ? 0 : -1);
                s_Active.isLoaded = true;
                s_Loaded.Add(s_Active);
            }
            return s_Active;
        }

        public static Scene GetActiveScene() => ToScene(EnsureActive());

        public static bool SetActiveScene(Scene scene)
        {
            var data = scene.Data;
            if (data == null || !data.isLoaded || data == s_DontDestroyOnLoad)
            {
                throw new ArgumentException("SceneManager.SetActiveScene failed; invalid scene or scene not loaded");
            }
            var previous = EnsureActive();
            if (data == previous)
            {
                return true;
            }
            ClaimUnassignedObjects(previous);
            s_Active = data;
            activeSceneChanged?.Invoke(ToScene(previous), scene);
            return true;
        }

        public static Scene GetSceneAt(int index)
        {
            EnsureActive();
            if (index < 0 || index >= s_Loaded.Count)
            {
                throw new ArgumentException("The scene index is out of range", nameof(index));
            }
            return ToScene(s_Loaded[index]);
        }

        public static Scene GetSceneByName(string name)
        {
            EnsureActive();
            return ToScene(s_Loaded.FirstOrDefault(s => string.Equals(s.name, name, StringComparison.OrdinalIgnoreCase))
                ?? s_Loaded.FirstOrDefault(s => string.Equals(s.path, name, StringComparison.OrdinalIgnoreCase)));
        }

        public static Scene GetSceneByPath(string scenePath)
        {
            EnsureActive();
            return ToScene(s_Loaded.FirstOrDefault(s => string.Equals(s.path, scenePath, StringComparison.OrdinalIgnoreCase)));
        }

        public static Scene GetSceneByBuildIndex(int buildIndex)
        {
            EnsureActive();
            return ToScene(s_Loaded.FirstOrDefault(s => s.buildIndex == buildIndex && buildIndex >= 0));
        }

        // ---- Creating and moving ----

        public static Scene CreateScene(string sceneName) => CreateScene(sceneName, new CreateSceneParameters(LocalPhysicsMode.None));

        public static Scene CreateScene(string sceneName, CreateSceneParameters parameters)
        {
            EnsureActive();
            if (string.IsNullOrEmpty(sceneName))
            {
                throw new ArgumentException("A scene needs a name", nameof(sceneName));
            }
            if (s_Loaded.Any(s => s.name == sceneName))
            {
                throw new ArgumentException($"Cannot create a new scene with name '{sceneName}', a scene with the same name already exists");
            }
            var data = NewScene(sceneName, string.Empty, -1);
            data.isLoaded = true;
            data.physicsMode = parameters.localPhysicsMode;
            s_Loaded.Add(data);
            return ToScene(data);
        }

        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go == null)
            {
                throw new ArgumentException("Object to move is null", nameof(go));
            }
            var data = scene.Data;
            if (data == null || !data.isLoaded)
            {
                throw new ArgumentException("Scene is invalid or not loaded", nameof(scene));
            }
            if ((object)go.transform.parent != null)
            {
                throw new ArgumentException("Gameobject is not a root in a scene", nameof(go));
            }
            if (data == s_DontDestroyOnLoad)
            {
                Object.DontDestroyOnLoad(go);
                return;
            }
            go.m_DontDestroyOnLoad = false;
            Stamp(go, data.handle);
        }

        public static void MergeScenes(Scene sourceScene, Scene destinationScene)
        {
            var source = sourceScene.Data;
            var destination = destinationScene.Data;
            if (source == null || destination == null || !source.isLoaded || !destination.isLoaded || source == destination)
            {
                throw new ArgumentException("MergeScenes needs two different loaded scenes");
            }
            foreach (var root in sourceScene.GetRootGameObjects())
            {
                Stamp(root, destination.handle);
            }
            Unload(source, false);
        }

        private static void Stamp(GameObject go, int handle)
        {
            go.m_SceneHandle = handle;
            foreach (Transform child in go.transform)
            {
                Stamp(child.gameObject, handle);
            }
        }

        /// <summary>Objects not yet given a scene belong to the active one: record that before the active scene changes.</summary>
        private static void ClaimUnassignedObjects(SceneData active)
        {
            foreach (var go in Engine.GameObjects)
            {
                if (go.m_SceneHandle == 0)
                {
                    go.m_SceneHandle = active.handle;
                }
            }
        }

        // ---- Loading ----

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(sceneName, new LoadSceneParameters(mode));

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadScene(sceneBuildIndex, new LoadSceneParameters(mode));

        public static Scene LoadScene(string sceneName, LoadSceneParameters parameters) => Queue(Definition(sceneName), parameters).scene;

        public static Scene LoadScene(int sceneBuildIndex, LoadSceneParameters parameters) => Queue(Definition(sceneBuildIndex), parameters).scene;

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, new LoadSceneParameters(mode));

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneBuildIndex, new LoadSceneParameters(mode));

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneParameters parameters) => Queue(Definition(sceneName), parameters);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneParameters parameters) => Queue(Definition(sceneBuildIndex), parameters);

        private static SceneLoadOperation Queue(SceneDefinition definition, LoadSceneParameters parameters)
        {
            EnsureActive();
            var data = NewScene(definition.name, definition.path, definition.buildIndex);
            data.physicsMode = parameters.localPhysicsMode;
            var operation = new SceneLoadOperation(data, definition.onLoad, parameters.loadSceneMode);
            PendingOperations.Add(operation);
            return operation;
        }

        /// <summary>The scene that a load operation brings in (default for other operations).</summary>
        internal static Scene PendingScene(AsyncOperation operation) => operation is SceneLoadOperation load ? load.scene : default;

        /// <summary>Runs when the frame loop reaches a queued load.</summary>
        private static void CompleteLoad(SceneData data, Action onLoad, LoadSceneMode mode)
        {
            var previous = EnsureActive();
            ClaimUnassignedObjects(previous);
            if (mode == LoadSceneMode.Single)
            {
                Engine.DestroyRoots(go => !go.m_DontDestroyOnLoad && !Resources.IsRegisteredAsset(go));
                foreach (var old in s_Loaded.ToArray())
                {
                    old.isLoaded = false;
                    s_Loaded.Remove(old);
                    sceneUnloaded?.Invoke(ToScene(old));
                }
            }
            data.isLoaded = true;
            s_Loaded.Add(data);
            if (mode == LoadSceneMode.Single)
            {
                s_Active = data;
            }
            var before = new HashSet<GameObject>(Engine.GameObjects);
            try
            {
                onLoad?.Invoke();
            }
            finally
            {
                foreach (var go in Engine.GameObjects)
                {
                    if (!before.Contains(go) && go.m_SceneHandle == 0)
                    {
                        go.m_SceneHandle = data.handle;
                    }
                }
            }
            if (mode == LoadSceneMode.Single)
            {
                Time.MarkLevelLoaded();
                activeSceneChanged?.Invoke(ToScene(previous), ToScene(data));
            }
            sceneLoaded?.Invoke(ToScene(data), mode);
        }

        // ---- Unloading ----

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene) => UnloadSceneAsync(scene, UnloadSceneOptions.None);

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex, UnloadSceneOptions options) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex), options);

        public static AsyncOperation UnloadSceneAsync(string sceneName, UnloadSceneOptions options) => UnloadSceneAsync(GetSceneByName(sceneName), options);

        public static AsyncOperation UnloadSceneAsync(Scene scene, UnloadSceneOptions options)
        {
            var data = scene.Data;
            if (data == null || data == s_DontDestroyOnLoad)
            {
                throw new ArgumentException("Scene to unload is invalid");
            }
            if (!data.isLoaded)
            {
                return null;
            }
            if (s_Loaded.Count <= 1)
            {
                Debug.LogWarning("Unloading the last loaded scene " + data.name + ", is not supported.");
                return null;
            }
            var operation = new SceneUnloadOperation(data);
            PendingOperations.Add(operation);
            return operation;
        }

        private static void Unload(SceneData data, bool destroyObjects)
        {
            if (!data.isLoaded)
            {
                return;
            }
            ClaimUnassignedObjects(EnsureActive());
            if (destroyObjects)
            {
                Engine.DestroyRoots(go => !go.m_DontDestroyOnLoad && !Resources.IsRegisteredAsset(go) && go.m_SceneHandle == data.handle);
            }
            data.isLoaded = false;
            s_Loaded.Remove(data);
            if (s_Active == data)
            {
                var previous = ToScene(data);
                s_Active = s_Loaded.FirstOrDefault();
                if (s_Active != null)
                {
                    activeSceneChanged?.Invoke(previous, ToScene(s_Active));
                }
            }
            sceneUnloaded?.Invoke(ToScene(data));
        }

        private static void ResetScenes()
        {
            s_Scenes.Clear();
            s_Loaded.Clear();
            s_Active = null;
            s_DontDestroyOnLoad = null;
        }

        /// <summary>A queued scene load; with allowSceneActivation false it waits at progress 0.9.</summary>
        private sealed class SceneLoadOperation : AsyncOperation
        {
            private readonly SceneData m_Data;
            private readonly Action m_OnLoad;
            private readonly LoadSceneMode m_Mode;

            public SceneLoadOperation(SceneData data, Action onLoad, LoadSceneMode mode)
            {
                m_Data = data;
                m_OnLoad = onLoad;
                m_Mode = mode;
            }

            public Scene scene => ToScene(m_Data);

            internal override bool Advance()
            {
                if (!allowSceneActivation)
                {
                    progress = 0.9f;
                    return false;
                }
                CompleteLoad(m_Data, m_OnLoad, m_Mode);
                return true;
            }
        }

        /// <summary>A queued scene unload.</summary>
        private sealed class SceneUnloadOperation : AsyncOperation
        {
            private readonly SceneData m_Data;

            public SceneUnloadOperation(SceneData data)
            {
                m_Data = data;
            }

            internal override bool Advance()
            {
                Unload(m_Data, true);
                return true;
            }
        }
    }
}
