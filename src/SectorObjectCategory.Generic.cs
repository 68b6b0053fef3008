using System.Collections.Generic;

/// <summary>
/// A sector object category that keeps the registered objects of type T that pass IsInCategory.
/// </summary>
public abstract class SectorObjectCategory<T> : SectorObjectCategory
{
    private readonly List<T> _objects = new List<T>();

    public IReadOnlyList<T> Objects => _objects;

    public override bool TryRegister(object obj)
    {
        if (!(obj is T item) || !IsInCategory(obj))
        {
            return false;
        }
        if (!_objects.Contains(item))
        {
            _objects.Add(item);
        }
        return true;
    }

    public override bool TryUnregister(object obj)
    {
        if (!(obj is T item) || !IsInCategory(obj))
        {
            return false;
        }
        _objects.Remove(item);
        return true;
    }
}
