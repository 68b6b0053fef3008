// Stand-in for Unity's object pools (UnityEngine.Pool): pools that really keep released objects and hand them out again.
using System;
using System.Collections.Generic;

namespace UnityEngine.Pool
{
    public interface IObjectPool<T> where T : class
    {
        int CountInactive { get; }
        T Get();
        PooledObject<T> Get(out T v);
        void Release(T element);
        void Clear();
    }

    /// <summary>Returns the object to its pool when disposed.</summary>
    public struct PooledObject<T> : IDisposable where T : class
    {
        private readonly T _value;
        private readonly IObjectPool<T> _pool;

        internal PooledObject(T value, IObjectPool<T> pool)
        {
            _value = value;
            _pool = pool;
        }

        void IDisposable.Dispose() => _pool.Release(_value);
    }

    /// <summary>A stack-based pool with create, get, release and destroy callbacks.</summary>
    public class ObjectPool<T> : IObjectPool<T>, IDisposable where T : class
    {
        private readonly Stack<T> _stack;
        private readonly Func<T> _create;
        private readonly Action<T> _onGet;
        private readonly Action<T> _onRelease;
        private readonly Action<T> _onDestroy;
        private readonly bool _collectionCheck;
        private readonly int _maxSize;

        public ObjectPool(Func<T> createFunc, Action<T> actionOnGet = null, Action<T> actionOnRelease = null, Action<T> actionOnDestroy = null, bool collectionCheck = true, int defaultCapacity = 10, int maxSize = 10000)
        {
            if (createFunc == null) throw new ArgumentNullException(nameof(createFunc));
            if (maxSize <= 0) throw new ArgumentException("Max Size must be greater than 0", nameof(maxSize));
            _stack = new Stack<T>(defaultCapacity);
            _create = createFunc;
            _onGet = actionOnGet;
            _onRelease = actionOnRelease;
            _onDestroy = actionOnDestroy;
            _collectionCheck = collectionCheck;
            _maxSize = maxSize;
        }

        public int CountAll { get; private set; }
        public int CountActive => CountAll - CountInactive;
        public int CountInactive => _stack.Count;

        public T Get()
        {
            T element;
            if (_stack.Count == 0)
            {
                element = _create();
                CountAll++;
            }
            else
            {
                element = _stack.Pop();
            }
            _onGet?.Invoke(element);
            return element;
        }

        public PooledObject<T> Get(out T v) => new PooledObject<T>(v = Get(), this);

        public void Release(T element)
        {
            if (_collectionCheck && _stack.Count > 0 && _stack.Contains(element))
            {
                throw new InvalidOperationException("Trying to release an object that has already been released to the pool.");
            }
            _onRelease?.Invoke(element);
            if (CountInactive < _maxSize)
            {
                _stack.Push(element);
            }
            else
            {
                CountAll--;
                _onDestroy?.Invoke(element);
            }
        }

        public void Clear()
        {
            if (_onDestroy != null)
            {
                foreach (var item in _stack) _onDestroy(item);
            }
            _stack.Clear();
            CountAll = 0;
        }

        public void Dispose() => Clear();
    }

    /// <summary>A shared pool of plain objects.</summary>
    public static class GenericPool<T> where T : class, new()
    {
        internal static readonly ObjectPool<T> Pool = new ObjectPool<T>(() => new T());
        public static T Get() => Pool.Get();
        public static PooledObject<T> Get(out T value) => Pool.Get(out value);
        public static void Release(T toRelease) => Pool.Release(toRelease);
    }

    /// <summary>A shared pool of collections, cleared on release.</summary>
    public class CollectionPool<TCollection, TItem> where TCollection : class, ICollection<TItem>, new()
    {
        internal static readonly ObjectPool<TCollection> Pool = new ObjectPool<TCollection>(() => new TCollection(), null, l => l.Clear());
        public static TCollection Get() => Pool.Get();
        public static PooledObject<TCollection> Get(out TCollection value) => Pool.Get(out value);
        public static void Release(TCollection toRelease) => Pool.Release(toRelease);
    }

    public class ListPool<T> : CollectionPool<List<T>, T>
    {
    }

    public class HashSetPool<T> : CollectionPool<HashSet<T>, T>
    {
    }

    public class DictionaryPool<TKey, TValue> : CollectionPool<Dictionary<TKey, TValue>, KeyValuePair<TKey, TValue>>
    {
    }
}
