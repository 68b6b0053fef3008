using System.Collections.Generic;

/// <summary>
/// The data store's variables by name (such as the emotes the player picked for its wheel); a
/// variable not stored yet is made empty on first load.
/// </summary>
public static class DSVariableProvider
{
    public static readonly Dictionary<string, object> Variables = new Dictionary<string, object>();

    public static T Load<T>(string name) where T : class, new()
    {
        if (Variables.TryGetValue(name, out var value) && value is T stored)
            return stored;
        var created = new T();
        Variables[name] = created;
        return created;
    }

    public static void Save<T>(string name, T value) where T : class
    {
        Variables[name] = value;
    }
}
