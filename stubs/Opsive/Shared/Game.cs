// Stand-in for the Opsive shared game helpers (Opsive.Shared.Game): object pool, scheduler, time, component cache.
namespace Opsive.Shared.Game
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// The character object that abilities and the network add-on refer to: a component on the character that
    /// hands out its locomotion, abilities, inventory and health.
    /// </summary>
    public class Character : MonoBehaviour
    {
        /// <summary>
        /// The camera that follows the character while it cruises (set by the game).
        /// </summary>
        public Opsive.UltimateCharacterController.Camera.CameraController cruiseCamera;

        public Rigidbody Rigidbody => GetComponent<Rigidbody>();
        public Opsive.UltimateCharacterController.Character.LocalLookSource LocalLookSource => GetComponent<Opsive.UltimateCharacterController.Character.LocalLookSource>();

        public Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion GetDynamicCharacterLocomotion()
        {
            return GetComponent<Opsive.UltimateCharacterController.Character.UltimateCharacterLocomotion>();
        }

        public Opsive.UltimateCharacterController.Character.Abilities.Ability[] GetAbilities()
        {
            var locomotion = GetDynamicCharacterLocomotion();
            return locomotion != null ? locomotion.Abilities : new Opsive.UltimateCharacterController.Character.Abilities.Ability[0];
        }

        public Opsive.UltimateCharacterController.Character.Abilities.Ability GetAbility(int index)
        {
            var locomotion = GetDynamicCharacterLocomotion();
            return locomotion != null ? locomotion.GetAbility(index) : null;
        }

        public bool TryGetInventoryBase(out Opsive.UltimateCharacterController.Inventory.InventoryBase inventory)
        {
            inventory = GetComponent<Opsive.UltimateCharacterController.Inventory.InventoryBase>();
            return inventory != null;
        }

        /// <summary>
        /// Alive unless the character's health is used up.
        /// </summary>
        public bool IsAlive()
        {
            var health = GetComponent<Opsive.UltimateCharacterController.Traits.Health>();
            return health == null || health.IsAlive();
        }

        /// <summary>
        /// True when this machine controls the character (no network: always).
        /// </summary>
        public bool IsLocalPlayer()
        {
            return true;
        }
    }

    /// <summary>
    /// Pools of engine objects and plain objects. Engine objects are instantiated and destroyed through the engine;
    /// plain objects are reused.
    /// </summary>
    public class ObjectPoolBase : MonoBehaviour
    {
        private static readonly Dictionary<Type, Stack<object>> s_GenericPool = new Dictionary<Type, Stack<object>>();
        private static readonly HashSet<GameObject> s_PooledInstances = new HashSet<GameObject>();

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original != null ? original.transform.position : Vector3.zero, original != null ? original.transform.rotation : Quaternion.identity, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Instantiate(original, position, rotation, null);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var instance = parent != null ? UnityEngine.Object.Instantiate(original, position, rotation, parent) : UnityEngine.Object.Instantiate(original, position, rotation);
            s_PooledInstances.Add(instance);
            return instance;
        }

        public static bool InstantiatedWithPool(GameObject instance)
        {
            return instance != null && s_PooledInstances.Contains(instance);
        }

        public static void Destroy(GameObject instance)
        {
            if (instance == null)
            {
                return;
            }
            s_PooledInstances.Remove(instance);
            UnityEngine.Object.Destroy(instance);
        }

        /// <summary>
        /// A plain object of the type, reused when one was returned.
        /// </summary>
        public static T Get<T>() where T : new()
        {
            lock (s_GenericPool)
            {
                if (s_GenericPool.TryGetValue(typeof(T), out var stack) && stack.Count > 0)
                {
                    return (T)stack.Pop();
                }
            }
            return new T();
        }

        /// <summary>
        /// Hands a plain object back to the pool; collections are cleared first.
        /// </summary>
        public static void Return<T>(T obj)
        {
            if (obj == null)
            {
                return;
            }
            if (obj is System.Collections.IList list && !list.IsFixedSize)
            {
                list.Clear();
            }
            else if (obj is System.Collections.IDictionary dictionary)
            {
                dictionary.Clear();
            }
            lock (s_GenericPool)
            {
                if (!s_GenericPool.TryGetValue(typeof(T), out var stack))
                {
                    stack = new Stack<object>();
                    s_GenericPool.Add(typeof(T), stack);
                }
                stack.Push(obj);
            }
        }
    }

    /// <summary>
    /// The object pool.
    /// </summary>
    public class ObjectPool : ObjectPoolBase
    {
    }

    /// <summary>
    /// An event waiting in the scheduler.
    /// </summary>
    public abstract class ScheduledEventBase
    {
        /// <summary>
        /// The game time at which the event runs.
        /// </summary>
        public float EndTime { get; internal set; }
        public bool Active { get; internal set; } = true;

        internal abstract void Run();
    }

    /// <summary>
    /// A scheduled event that calls a delegate with its arguments.
    /// </summary>
    public class ScheduledEvent : ScheduledEventBase
    {
        private readonly Delegate m_Action;
        private readonly object[] m_Arguments;

        internal ScheduledEvent(float endTime, Delegate action, object[] arguments)
        {
            EndTime = endTime;
            m_Action = action;
            m_Arguments = arguments;
        }

        internal override void Run()
        {
            m_Action?.DynamicInvoke(m_Arguments);
        }
    }

    /// <summary>
    /// Runs delegates after a delay in game time. The frame loop's <see cref="Update"/> of the scheduler object,
    /// or <see cref="SchedulerBase.Tick"/>, runs every event whose time has come.
    /// </summary>
    public class SchedulerBase : MonoBehaviour
    {
        private static readonly List<ScheduledEventBase> s_Events = new List<ScheduledEventBase>();
        private static SchedulerBase s_Instance;

        public static ScheduledEventBase Schedule(float delay, Action action)
        {
            return Add(delay, action);
        }

        public static ScheduledEventBase Schedule<T1>(float delay, Action<T1> action, T1 arg1)
        {
            return Add(delay, action, arg1);
        }

        public static ScheduledEventBase Schedule<T1, T2>(float delay, Action<T1, T2> action, T1 arg1, T2 arg2)
        {
            return Add(delay, action, arg1, arg2);
        }

        public static ScheduledEventBase Schedule<T1, T2, T3>(float delay, Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3)
        {
            return Add(delay, action, arg1, arg2, arg3);
        }

        public static ScheduledEventBase ScheduleFixed(float delay, Action action)
        {
            return Add(delay, action);
        }

        private static ScheduledEventBase Add(float delay, Delegate action, params object[] arguments)
        {
            var scheduledEvent = new ScheduledEvent(Time.time + delay, action, arguments);
            lock (s_Events)
            {
                s_Events.Add(scheduledEvent);
            }
            if (s_Instance == null)
            {
                // Like the engine's scheduler object, one is created on first use so the frame loop runs it.
                new GameObject("Scheduler").AddComponent<Scheduler>();
            }
            return scheduledEvent;
        }

        /// <summary>
        /// Takes the event out of the schedule; it will not run.
        /// </summary>
        public static void Cancel(ScheduledEventBase scheduledEvent)
        {
            if (scheduledEvent == null)
            {
                return;
            }
            scheduledEvent.Active = false;
            lock (s_Events)
            {
                s_Events.Remove(scheduledEvent);
            }
        }

        /// <summary>
        /// Runs every event whose time has come, earliest first.
        /// </summary>
        public static void Tick()
        {
            List<ScheduledEventBase> due;
            lock (s_Events)
            {
                due = s_Events.FindAll(e => e.EndTime <= Time.time);
                due.Sort((a, b) => a.EndTime.CompareTo(b.EndTime));
                foreach (var e in due)
                {
                    s_Events.Remove(e);
                }
            }
            foreach (var e in due)
            {
                if (e.Active)
                {
                    e.Active = false;
                    e.Run();
                }
            }
        }

        public virtual void Awake()
        {
            if (s_Instance == null)
            {
                s_Instance = this;
            }
        }

        public virtual void Update()
        {
            if (s_Instance == null)
            {
                s_Instance = this;
            }
            if (s_Instance == this)
            {
                Tick();
            }
        }
    }

    /// <summary>
    /// The scheduler.
    /// </summary>
    public class Scheduler : SchedulerBase
    {
    }

    /// <summary>
    /// Time values the character code reads.
    /// </summary>
    public static class TimeUtility
    {
        /// <summary>
        /// The frame's delta time scaled to a 60 fps frame, as the character code uses it.
        /// </summary>
        public static float FramerateDeltaTime => Time.deltaTime * 60f;
        public static float DeltaTimeScaled => Time.deltaTime * 60f;
    }

    /// <summary>
    /// Component lookups that are cached per object.
    /// </summary>
    public static class GameObjectExtensions
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, Dictionary<Type, object>> s_Cache =
            new System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, Dictionary<Type, object>>();

        public static T GetCachedComponent<T>(this GameObject gameObject)
        {
            var cache = s_Cache.GetOrCreateValue(gameObject);
            if (cache.TryGetValue(typeof(T), out var found) && found is UnityEngine.Object obj && obj != null)
            {
                return (T)found;
            }
            var component = gameObject.GetComponent<T>();
            if (component != null)
            {
                cache[typeof(T)] = component;
            }
            return component;
        }

        public static T GetCachedParentComponent<T>(this GameObject gameObject)
        {
            return gameObject.GetComponentInParent<T>();
        }
    }
}
