using System;
using System.Collections.Generic;

/// <summary>
/// The game's services by type: each service registers its one instance and is found by
/// type; a service nobody registered is null.
/// </summary>
public partial class ServiceLocator
{
    public static readonly ServiceLocator Instance = new ServiceLocator();

    public readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

    public void Register<T>(T service) where T : class
    {
        _services[typeof(T)] = service;
    }

    public void Unregister<T>(T service) where T : class
    {
        if (_services.TryGetValue(typeof(T), out object current) && ReferenceEquals(current, service))
            _services.Remove(typeof(T));
    }

    public T Get<T>() where T : class
    {
        return _services.TryGetValue(typeof(T), out object service) ? service as T : null;
    }
}
