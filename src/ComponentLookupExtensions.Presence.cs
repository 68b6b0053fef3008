using UnityEngine;

public static partial class ComponentLookupExtensions
{
    /// <summary>
    /// Whether the object carries a component of type T.
    /// </summary>
    public static bool HasComponent<T>(this GameObject gameObject)
    {
        return gameObject.HasComponent(out T _);
    }

    public static bool HasComponent<T>(this Component owner)
    {
        return owner.gameObject.HasComponent(out T _);
    }
}
