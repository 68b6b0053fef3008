/*
 * Wraps a Unity ObjectPool that instantiates the given template tree. The pool is created on first
 * use of Pool, with collection checks on and the configured default and maximum sizes.
 */
using UnityEngine.Pool;
using UnityEngine.UIElements;

public partial class VisualElementPool
{
    // Pooling
    public int _defaultPoolSize;
    public int _maxPoolSize;
    public VisualTreeAsset _visualElementToInstantiate;


    public ObjectPool<VisualElement> _pool;
    public ObjectPool<VisualElement> Pool
    {
        // The sizes must be set before the first Get or Release, since later changes have no
        // effect once the pool exists. With collection checks on, releasing an element twice
        // throws.
        get { return _pool ??= new ObjectPool<VisualElement>(CreatePooledItem, OnTakeFromPool, OnReturnedToPool, OnDestroyPoolObject, true, _defaultPoolSize, _maxPoolSize); }
    }

    public void Release(VisualElement poolObject)
    {
        Pool.Release(poolObject);
    }

    public VisualElement Get()
    {
        return Pool.Get();
    }

    public VisualElement CreatePooledItem()
    {
        return _visualElementToInstantiate.Instantiate();
    }

    public void OnReturnedToPool(VisualElement poolObject)
    {

    }

    public void OnTakeFromPool(VisualElement poolObject)
    {

    }

    public void OnDestroyPoolObject(VisualElement poolObject)
    {

    }
}
