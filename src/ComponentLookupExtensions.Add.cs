using UnityEngine;

public static partial class ComponentLookupExtensions
{
    /// <summary>
    /// The object's component of type T, added when it has none.
    /// </summary>
    public static T AddOrGetComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        return component != null ? component : gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The components of type T on the object and its children, inactive ones included.
    /// </summary>
    public static T[] GetMonoBehaviourDefList<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.GetComponentsInChildren<T>(true);
    }
}
