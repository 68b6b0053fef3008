using System.Collections.Generic;

/// <summary>
/// Shared objects registered by name, for the screens that look them up.
/// </summary>
public static class Container
{
    private static readonly Dictionary<string, object> singletons = new Dictionary<string, object>();

    public static void RegisterSingleton(string name, object instance)
    {
        singletons[name] = instance;
    }

    public static void UnregisterSingleton(string name, object instance)
    {
        if (singletons.TryGetValue(name, out object current) && ReferenceEquals(current, instance))
            singletons.Remove(name);
    }

    /// <summary>
    /// The T registered under its type's name; one is made and registered on the first ask.
    /// </summary>
    public static T GetSingleton<T>() where T : class, new()
    {
        string name = typeof(T).Name;
        T instance = GetSingleton<T>(name);
        if (instance == null)
        {
            instance = new T();
            RegisterSingleton(name, instance);
        }
        return instance;
    }

    /// <summary>
    /// The object registered under the name when it is a T; the type's default otherwise.
    /// </summary>
    public static T GetSingleton<T>(string name)
    {
        return singletons.TryGetValue(name, out object instance) && instance is T typed ? typed : default;
    }
}
