using System;
using System.Collections.Generic;

/// <summary>
/// The scenes loaded on this client, one of each type.
/// </summary>
public class SceneRegistry
{
    private readonly Dictionary<Type, object> _scenes = new Dictionary<Type, object>();

    public void Register<T>(T scene) where T : class
    {
        _scenes[typeof(T)] = scene;
    }

    public void Unregister<T>() where T : class
    {
        _scenes.Remove(typeof(T));
    }

    /// <summary>
    /// The registered scene of type <typeparamref name="T"/>, or null.
    /// </summary>
    public T Get<T>() where T : class
    {
        return _scenes.TryGetValue(typeof(T), out var scene) ? scene as T : null;
    }
}
