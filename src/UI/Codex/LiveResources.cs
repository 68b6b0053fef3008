using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The default values the UI reads by key: the sub-categories listed under a codex category,
/// the emote presets under index 0 of the chat. A value is kept per key and per value type, so
/// the same key can hold a list of categories and a list of emotes side by side.
/// </summary>
public static class LiveResources
{
    public static readonly Dictionary<(Type, object), object> _values = new Dictionary<(Type, object), object>();

    /// <summary>
    /// Every value held now, in the order they were first set.
    /// </summary>
    public static IEnumerable<object> allDefaultValues => _values.Values.ToList();

    /// <summary>
    /// The value of type T kept under the key. With none set yet, a list or other class with a
    /// parameterless constructor starts empty and is kept for the next reader, since the chat and
    /// codex read the list's Count at once; other types give their default.
    /// </summary>
    public static T GetDefaultValue<T>(object key)
    {
        if (_values.TryGetValue((typeof(T), key), out object value) && value is T typed)
            return typed;

        Type type = typeof(T);
        if (type.IsClass && !type.IsAbstract && type != typeof(string) && type.GetConstructor(Type.EmptyTypes) != null)
        {
            T created = (T)Activator.CreateInstance(type);
            _values[(type, key)] = created;
            return created;
        }

        return default;
    }

    /// <summary>
    /// Keeps the value of type T under the key, in place of any held before.
    /// </summary>
    public static void SetDefaultValue<T>(object key, T value)
    {
        _values[(typeof(T), key)] = value;
    }
}
