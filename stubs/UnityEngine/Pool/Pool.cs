// Stand-in for the Unity engine (UnityEngine.Pool): real object pools.
using System;
using System.Collections.Generic;

namespace UnityEngine.Pool
{
    /// <summary>A pool of objects.</summary>
    public interface IObjectPool<T> where T : class
    {
        int CountInactive { get; }
        T Get();
        PooledObject<T> Get(out T v);
        void Release(T element);
        void Clear();
    }

    /// <summary>Returns its object to the pool when disposed.</summary>
    public struct PooledObject<T> : IDisposable where T : class
    {
        private readonly T m_ToReturn;
        private readonly IObjectPool<T> m_Pool;

        internal PooledObject(T value, IObjectPool<T> pool)
        {
            m_ToReturn = value;
            m_Pool = pool;
        }

        void IDisposable.Dispose()
        {
            m_Pool.Release(m_ToReturn);
        }
    }

    /// <summary>A stack-based pool with create, get, release and destroy callbacks.</summary>
    public class ObjectPool<T> : IDisposable, IObjectPool<T> where T : class
    {
        private readonly Stack<T> m_Stack;
        private readonly Func<T> m_CreateFunc;
        private readonly Action<T> m_ActionOnGet;
        private readonly Action<T> m_ActionOnRelease;
        private readonly Action<T> m_ActionOnDestroy;
        private readonly int m_MaxSize;
        private readonly bool m_CollectionCheck;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null, Action<T> actionOnDestroy = null, bool collectionCheck = true, int defaultCapacity = 10, int maxSize = 10000)
        {
            if (createFunc == null)
            {
                throw new ArgumentNullException(nameof(createFunc));
            }
            if (maxSize <= 0)
            {
                throw new ArgumentException("Max Size must be greater than 0", nameof(maxSize));
            }
            m_Stack = new Stack<T>(defaultCapacity);
            m_CreateFunc = createFunc;
            m_MaxSize = maxSize;
            m_ActionOnGet = actionOnGet;
            m_ActionOnRelease = actionOnRelease;
            m_ActionOnDestroy = actionOnDestroy;
            m_CollectionCheck = collectionCheck;
        }

        public int CountAll { get; private set; }
        public int CountActive => CountAll - CountInactive;
        public int CountInactive => m_Stack.Count;

        public T Get()
        {
            T element;
            if (m_Stack.Count == 0)
            {
                element = m_CreateFunc();
                CountAll++;
            }
            else
            {
                element = m_Stack.Pop();
            }
            m_ActionOnGet?.Invoke(element);
            return element;
        }

        public PooledObject<T> Get(out T v)
        {
            v = Get();
            return new PooledObject<T>(v, this);
        }

        public void Release(T element)
        {
            if (m_CollectionCheck && m_Stack.Count > 0 && m_Stack.Contains(element))
            {
                throw new InvalidOperationException("Trying to release an object that has already been released to the pool.");
            }
            m_ActionOnRelease?.Invoke(element);
            if (CountInactive < m_MaxSize)
            {
                m_Stack.Push(element);
            }
            else
            {
                CountAll--;
                m_ActionOnDestroy?.Invoke(element);
            }
        }

        public void Clear()
        {
            if (m_ActionOnDestroy != null)
            {
                foreach (T item in m_Stack)
                {
                    m_ActionOnDestroy(item);
                }
            }
            m_Stack.Clear();
            CountAll = 0;
        }

        public void Dispose()
        {
            Clear();
        }
    }

    /// <summary>A shared pool of new() objects.</summary>
    public class GenericPool<T> where T : class, new()
    {
        internal static readonly ObjectPool<T> s_Pool = new ObjectPool<T>(() => new T());

        public static T Get() { return s_Pool.Get(); }
        public static PooledObject<T> Get(out T value) { return s_Pool.Get(out value); }
        public static void Release(T toRelease) { s_Pool.Release(toRelease); }
    }

    /// <summary>A shared pool of new() objects without the double-release check.</summary>
    public static class UnsafeGenericPool<T> where T : class, new()
    {
        internal static readonly ObjectPool<T> s_Pool = new ObjectPool<T>(() => new T(), null, null, null, false);

        public static T Get() { return s_Pool.Get(); }
        public static PooledObject<T> Get(out T value) { return s_Pool.Get(out value); }
        public static void Release(T toRelease) { s_Pool.Release(toRelease); }
    }

    /// <summary>A shared pool of collections, cleared on get and release.</summary>
    public class CollectionPool<TCollection, TItem> where TCollection : class, ICollection<TItem>, new()
    {
        internal static readonly ObjectPool<TCollection> s_Pool = new ObjectPool<TCollection>(() => new TCollection(), null, l => l.Clear());

        public static TCollection Get() { return s_Pool.Get(); }
        public static PooledObject<TCollection> Get(out TCollection value) { return s_Pool.Get(out value); }
        public static void Release(TCollection toRelease) { s_Pool.Release(toRelease); }
    }

    /// <summary>Pool of lists.</summary>
    public class ListPool<T> : CollectionPool<List<T>, T>
    {
    }

    /// <summary>Pool of hash sets.</summary>
    public class HashSetPool<T> : CollectionPool<HashSet<T>, T>
    {
    }

    /// <summary>Pool of dictionaries.</summary>
    public class DictionaryPool<TKey, TValue> : CollectionPool<Dictionary<TKey, TValue>, KeyValuePair<TKey, TValue>>
    {
    }
}
