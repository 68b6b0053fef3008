using System;
using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// Shared game data by type: one instance of each, made when first asked for, so every reader
    /// sees what the others wrote.
    /// </summary>
    public static class DataContainer
    {
        private static readonly Dictionary<Type, object> _data = new Dictionary<Type, object>();

        public static T GetData<T>() where T : class, new()
        {
            if (!_data.TryGetValue(typeof(T), out object data))
            {
                data = new T();
                _data[typeof(T)] = data;
            }

            return (T)data;
        }
    }
}
