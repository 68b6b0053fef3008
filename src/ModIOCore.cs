using System;
using System.Collections.Generic;

/// <summary>
/// The game's stored values by key (VSyncCount, UIDebugMode, LastGamePlayed...), read as the type
/// the caller asks for.
/// </summary>
public static class ModIOCore
{
    public static readonly Store Back = new Store();

    /// <summary>
    /// Values by key; a key never set reads as the type's default.
    /// </summary>
    public class Store
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public T Get<T>(string key)
        {
            if (key == null || !_values.TryGetValue(key, out object value) || value == null)
            {
                return default;
            }

            if (value is T typed)
            {
                return typed;
            }

            return (T)Convert.ChangeType(value, typeof(T));
        }

        public void Set<T>(string key, T value)
        {
            _values[key] = value;
        }
    }
}
