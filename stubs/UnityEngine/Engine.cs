// Stand-in for the Unity engine (UnityEngine): the native side: the registry of live objects, the messages' lifecycle and the frame loop that the example and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The engine's frame loop and object registry. Call <see cref="RunFrame"/> or <see cref="RunFrames"/> to play;
    /// <see cref="Reset"/> forgets every object and restarts time. Frame order: pending Start, FixedUpdate (as many
    /// steps as time allows, each followed by the physics step), Update, coroutines, Invoke, callbacks posted to the synchronization
    /// context, LateUpdate, OnGUI, WaitForEndOfFrame, pending Destroy, time advance.
    /// </summary>
    public static class Engine
    {
        private static readonly HashSet<Object> s_Objects = new HashSet<Object>();
        private static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> s_TimedDestroy = new List<KeyValuePair<float, Object>>();
        private static float s_FixedAccumulator;
        private static UnitySynchronizationContext s_SynchronizationContext;

        /// <summary>
        /// The engine starts on the thread that first uses it, with its synchronization context; System.Diagnostics
        /// debug and trace output goes to the log from then on.
        /// </summary>
        static Engine()
        {
            InstallSynchronizationContext();
            System.Diagnostics.Trace.Listeners.Clear();
            System.Diagnostics.Trace.Listeners.Add(new LogTraceListener());
        }

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>Number of frames begun since the last Reset (0 before the first frame).</summary>
        public static int FrameIndex { get; private set; }

        /// <summary>Frame time used when Time.captureDeltaTime is not set.</summary>
        public static float FrameDeltaTime { get; set; } = 1f / 60f;

        /// <summary>When true, exceptions thrown by scripts' messages escape the frame loop instead of being logged.</summary>
        public static bool RethrowExceptions { get; set; }

        /// <summary>Every exception a script message threw (logged like the engine does).</summary>
        public static event Action<Exception> ExceptionReported;

        /// <summary>Hooks for the other stand-ins (tweens, UI schedulers, physics) at points of the frame.</summary>
        public static event Action FixedUpdated;
        public static event Action Updated;
        public static event Action LateUpdated;
        public static event Action FrameEnded;

        /// <summary>Raised by Reset, so that other stand-ins forget their state.</summary>
        public static event Action Resetting;

        /// <summary>All live objects (for Resources.FindObjectsOfTypeAll and the like).</summary>
        public static IEnumerable<Object> AllObjects => s_Objects.Where(o => !o.m_Destroyed).OrderBy(o => o.GetInstanceID()).ToArray();

        /// <summary>All live game objects, in creation order.</summary>
        public static IEnumerable<GameObject> GameObjects => s_GameObjects.ToArray();

        /// <summary>The live root game objects of the scenes (prefab assets left out), in creation order.</summary>
        public static GameObject[] RootGameObjects => s_GameObjects.Where(go => (object)go.transform.m_Parent == null && !go.m_IsPrefabAsset).ToArray();

        /// <summary>
        /// A new game object that is a prefab asset rather than a scene object: it and what is added under it get no
        /// messages (activeInHierarchy is false), Find and FindObjectsOfType skip it; Instantiate makes live copies.
        /// </summary>
        public static GameObject CreatePrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.m_IsPrefabAsset = true;
            return go;
        }

        /// <summary>Turns a root game object into a prefab asset (see CreatePrefab); OnDisable runs if it was active.</summary>
        public static void MarkAsPrefab(GameObject root)
        {
            if (root.m_IsPrefabAsset)
            {
                return;
            }
            if ((object)root.transform.m_Parent != null)
            {
                root.transform.SetParent(null, true);
            }
            bool wasActive = root.activeInHierarchy;
            root.m_IsPrefabAsset = true;
            if (wasActive)
            {
                NotifyDeactivated(root);
            }
        }

        /// <summary>Whether the object is (part of) a prefab asset.</summary>
        public static bool IsPrefabAsset(GameObject go)
        {
            return (object)go != null && go.transform.root.gameObject.m_IsPrefabAsset;
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            FrameIndex++;
            Time.BeginFrame();
            Input.BeginFrame();
            RunStarts();
            float fdt = Time.fixedDeltaTime;
            if (fdt > 0f)
            {
                s_FixedAccumulator += Math.Min(Time.deltaTime, Time.maximumDeltaTime);
                int steps = 0;
                while (s_FixedAccumulator >= fdt - 1e-6f && steps < 100)
                {
                    s_FixedAccumulator -= fdt;
                    steps++;
                    Time.BeginFixedStep();
                    CallOnAll("FixedUpdate");
                    FixedUpdated?.Invoke();
                    Time.EndFixedStep();
                    Scheduler.RunPhase(Coroutine.WaitKind.FixedUpdate);
                }
            }
            CallOnAll("Update");
            Updated?.Invoke();
            Scheduler.RunUpdatePhase();
            Scheduler.RunInvokes();
            s_SynchronizationContext.Exec();
            CallOnAll("LateUpdate");
            LateUpdated?.Invoke();
            GUIPass.Run(SortedBehaviours().Where(mb => mb.m_Started && !mb.m_Destroyed && mb.m_EnabledAndActive && mb.m_Enabled));
            Scheduler.RunPhase(Coroutine.WaitKind.EndOfFrame);
            ProcessDestroys();
            Time.EndFrame();
            FrameEnded?.Invoke();
        }

        /// <summary>
        /// Forgets every object (they compare equal to null afterwards), the coroutines, the posted callbacks, time and the
        /// quit flag; the calling thread becomes the engine's thread, with a fresh synchronization context.
        /// </summary>
        public static void Reset()
        {
            // What is left is destroyed as the end of play does: OnDisable and OnDestroy run, so no
            // script stays subscribed to what outlives it.
            foreach (GameObject go in RootGameObjects)
            {
                try
                {
                    DestroyNow(go);
                }
                catch (Exception)
                {
                }
            }
            foreach (Object o in s_Objects)
            {
                o.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_PendingDestroy.Clear();
            s_TimedDestroy.Clear();
            s_FixedAccumulator = 0f;
            Scheduler.Reset();
            Time.Reset();
            Input.Reset();
            QuitRequested = false;
            FrameIndex = 0;
            InstallSynchronizationContext();
            Resetting?.Invoke();
        }

        /// <summary>Called by Application.Quit: OnApplicationQuit on the scripts, then the quit flag that stops RunFrames.</summary>
        public static void Quit()
        {
            if (QuitRequested)
            {
                return;
            }
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Destroyed && mb.m_Awoken)
                {
                    Messages.Invoke(mb, "OnApplicationQuit");
                }
            }
            QuitRequested = true;
        }

        /// <summary>
        /// Calls the static [RuntimeInitializeOnLoadMethod] methods of the assembly whose load type is one of those given
        /// (all when none), in the engine's order: SubsystemRegistration, AfterAssembliesLoaded, BeforeSplashScreen,
        /// BeforeSceneLoad, AfterSceneLoad.
        /// </summary>
        public static void RunInitializeOnLoadMethods(System.Reflection.Assembly assembly, params RuntimeInitializeLoadType[] loadTypes)
        {
            RuntimeInitializeLoadType[] order =
            {
                RuntimeInitializeLoadType.SubsystemRegistration,
                RuntimeInitializeLoadType.AfterAssembliesLoaded,
                RuntimeInitializeLoadType.BeforeSplashScreen,
                RuntimeInitializeLoadType.BeforeSceneLoad,
                RuntimeInitializeLoadType.AfterSceneLoad
            };
            List<KeyValuePair<RuntimeInitializeLoadType, System.Reflection.MethodInfo>> found = new List<KeyValuePair<RuntimeInitializeLoadType, System.Reflection.MethodInfo>>();
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            foreach (Type t in types)
            {
                foreach (System.Reflection.MethodInfo m in t.GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    RuntimeInitializeOnLoadMethodAttribute attr = (RuntimeInitializeOnLoadMethodAttribute)Attribute.GetCustomAttribute(m, typeof(RuntimeInitializeOnLoadMethodAttribute));
                    if (attr != null && m.GetParameters().Length == 0 && !m.ContainsGenericParameters && (loadTypes.Length == 0 || Array.IndexOf(loadTypes, attr.loadType) >= 0))
                    {
                        found.Add(new KeyValuePair<RuntimeInitializeLoadType, System.Reflection.MethodInfo>(attr.loadType, m));
                    }
                }
            }
            foreach (RuntimeInitializeLoadType loadType in order)
            {
                foreach (KeyValuePair<RuntimeInitializeLoadType, System.Reflection.MethodInfo> pair in found)
                {
                    if (pair.Key == loadType)
                    {
                        Messages.Call(null, pair.Value, null);
                    }
                }
            }
        }

        /// <summary>Sends a message (OnApplicationFocus, OnApplicationPause, ...) to every active MonoBehaviour that has it.</summary>
        public static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour mb in SortedBehaviours())
            {
                if (mb.m_Destroyed || !mb.m_Awoken || !mb.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                System.Reflection.MethodInfo method = Messages.Find(mb.GetType(), message, value);
                if (method != null)
                {
                    Messages.Call(mb, method, value);
                }
            }
        }

        /// <summary>Destroys, with their messages, the root objects that the filter picks (scene unloading).</summary>
        public static void DestroyRoots(Func<GameObject, bool> filter)
        {
            foreach (GameObject go in RootGameObjects)
            {
                if (filter(go))
                {
                    DestroyNow(go);
                }
            }
        }

        /// <summary>Logs the exception like the engine does; rethrows when RethrowExceptions is set.</summary>
        public static void ReportException(Exception e)
        {
            Debug.LogException(e);
            ExceptionReported?.Invoke(e);
            if (RethrowExceptions)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            }
        }

        private static void InstallSynchronizationContext()
        {
            s_SynchronizationContext = new UnitySynchronizationContext();
            System.Threading.SynchronizationContext.SetSynchronizationContext(s_SynchronizationContext);
        }

        // ---- Registry ----

        internal static void Register(Object o)
        {
            s_Objects.Add(o);
        }

        internal static void RegisterGameObject(GameObject go)
        {
            s_GameObjects.Add(go);
        }

        internal static void Unregister(Object o)
        {
            s_Objects.Remove(o);
            if (o is GameObject go)
            {
                s_GameObjects.Remove(go);
            }
            else if (o is MonoBehaviour mb)
            {
                s_Behaviours.Remove(mb);
            }
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            if (typeof(GameObject).IsAssignableFrom(type))
            {
                return s_GameObjects.Where(go => !go.m_Destroyed && (includeInactive || go.activeInHierarchy) && !IsPrefabAsset(go)).Cast<Object>().ToArray();
            }
            if (typeof(Component).IsAssignableFrom(type) || type.IsInterface)
            {
                List<Object> found = new List<Object>();
                foreach (GameObject go in s_GameObjects.ToArray())
                {
                    if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy) || IsPrefabAsset(go))
                    {
                        continue;
                    }
                    foreach (Component c in go.m_Components)
                    {
                        if (!c.m_Destroyed && type.IsInstanceOfType(c))
                        {
                            found.Add(c);
                        }
                    }
                }
                return found;
            }
            return s_Objects.Where(o => !o.m_Destroyed && type.IsInstanceOfType(o)).OrderBy(o => o.GetInstanceID()).ToArray();
        }

        // ---- Lifecycle ----

        private static MonoBehaviour[] SortedBehaviours()
        {
            return s_Behaviours.OrderBy(b => Messages.ExecutionOrder(b.GetType())).ToArray();
        }

        private static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in SortedBehaviours())
                {
                    if (!mb.m_Started && !mb.m_Destroyed && mb.m_EnabledAndActive)
                    {
                        mb.m_Started = true;
                        any = true;
                        Messages.Invoke(mb, "Start");
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        private static void CallOnAll(string message)
        {
            foreach (MonoBehaviour mb in SortedBehaviours())
            {
                if (mb.m_Started && !mb.m_Destroyed && mb.m_EnabledAndActive && mb.m_Enabled)
                {
                    Messages.Invoke(mb, message);
                }
            }
        }

        internal static void RegisterBehaviourOnly(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
            }
        }

        internal static void NotifyComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
            }
            if (c.m_GameObject.activeInHierarchy)
            {
                Activate(c);
            }
        }

        /// <summary>Awake (once) and OnEnable for a component whose object is active.</summary>
        private static void Activate(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (c is Behaviour b)
            {
                if (!b.m_Awoken)
                {
                    b.m_Awoken = true;
                    Messages.Invoke(b, "Awake");
                }
                if (b.m_Enabled && !b.m_EnabledAndActive && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
                {
                    b.m_EnabledAndActive = true;
                    b.EngineOnEnable();
                    Messages.Invoke(b, "OnEnable");
                }
            }
            else
            {
                c.EngineOnEnable();
            }
        }

        private static void Deactivate(Component c)
        {
            if (c is Behaviour b)
            {
                if (b.m_EnabledAndActive)
                {
                    b.m_EnabledAndActive = false;
                    Messages.Invoke(b, "OnDisable");
                    b.EngineOnDisable();
                }
                if (b is MonoBehaviour mb)
                {
                    Scheduler.StopAll(mb);
                }
            }
            else
            {
                c.EngineOnDisable();
            }
        }

        /// <summary>The object became active in the hierarchy: Awake and OnEnable down the tree.</summary>
        internal static void NotifyActivated(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                Activate(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf && go.activeInHierarchy)
                {
                    NotifyActivated(child.m_GameObject);
                }
            }
        }

        /// <summary>The object stopped being active in the hierarchy: OnDisable down the tree, coroutines stopped.</summary>
        internal static void NotifyDeactivated(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Deactivate(c);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.m_GameObject.m_ActiveSelf)
                {
                    NotifyDeactivated(child.m_GameObject);
                }
            }
        }

        internal static void EnableBehaviour(Behaviour b)
        {
            Activate(b);
        }

        internal static void DisableBehaviour(Behaviour b)
        {
            if (b.m_EnabledAndActive)
            {
                b.m_EnabledAndActive = false;
                Messages.Invoke(b, "OnDisable");
                b.EngineOnDisable();
            }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                s_TimedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
                return;
            }
            if (!obj.m_DestroyRequested)
            {
                obj.m_DestroyRequested = true;
                s_PendingDestroy.Add(obj);
            }
        }

        private static void ProcessDestroys()
        {
            float now = Time.time + Time.deltaTime;
            for (int i = s_TimedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_TimedDestroy[i].Key <= now)
                {
                    ScheduleDestroy(s_TimedDestroy[i].Value, 0f);
                    s_TimedDestroy.RemoveAt(i);
                }
            }
            int guard = 0;
            while (s_PendingDestroy.Count > 0 && guard++ < 1000)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            switch (obj)
            {
                case GameObject go:
                    if (go.activeInHierarchy)
                    {
                        NotifyDeactivated(go);
                    }
                    DestroyTree(go);
                    Transform parent = go.transform.m_Parent;
                    if ((object)parent != null)
                    {
                        parent.m_Children.Remove(go.transform);
                        go.transform.m_Parent = null;
                    }
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                case Component c:
                    Deactivate(c);
                    DestroyComponent(c);
                    c.m_GameObject.m_Components.Remove(c);
                    break;
                case ScriptableObject so:
                    so.EngineDestroy();
                    obj.m_Destroyed = true;
                    Unregister(obj);
                    break;
                default:
                    obj.m_Destroyed = true;
                    Unregister(obj);
                    break;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            SendDestroy(c);
            c.m_Destroyed = true;
            Unregister(c);
        }

        private static void SendDestroy(Component c)
        {
            if (c is Behaviour b && b.m_Awoken)
            {
                Messages.Invoke(b, "OnDestroy");
            }
            c.EngineOnDestroy();
            if (c is MonoBehaviour mb)
            {
                Scheduler.StopAll(mb);
                Scheduler.CancelInvoke(mb, null);
            }
        }

        /// <summary>
        /// Every component of the tree hears OnDestroy while its siblings still exist, as in the
        /// engine; only then are they all gone.
        /// </summary>
        private static void DestroyTree(GameObject go)
        {
            List<Component> components = new List<Component>();
            List<GameObject> objects = new List<GameObject>();
            CollectTree(go, components, objects);
            foreach (Component c in components)
            {
                if (!c.m_Destroyed)
                {
                    SendDestroy(c);
                }
            }
            foreach (Component c in components)
            {
                c.m_Destroyed = true;
                Unregister(c);
            }
            foreach (GameObject o in objects)
            {
                o.m_Destroyed = true;
                Unregister(o);
            }
        }

        private static void CollectTree(GameObject go, List<Component> components, List<GameObject> objects)
        {
            components.AddRange(go.m_Components);
            objects.Add(go);
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                CollectTree(child.m_GameObject, components, objects);
            }
        }
    }
}
