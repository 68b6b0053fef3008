using System;
using System.Collections.Generic;

namespace UI.Core
{
    /// <summary>
    /// The UI's service directory: one registered instance per service type, looked up by type.
    /// A service nobody registered is null.
    /// </summary>
    public static class Directory
    {
        public static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public static void Register<T>(T service) where T : class
        {
            _services[typeof(T)] = service;
        }

        public static void Unregister<T>(T service) where T : class
        {
            if (_services.TryGetValue(typeof(T), out object current) && ReferenceEquals(current, service))
                _services.Remove(typeof(T));
        }

        public static T GetService<T>() where T : class
        {
            return _services.TryGetValue(typeof(T), out object service) ? service as T : null;
        }
    }
}
