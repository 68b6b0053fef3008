using UnityEngine;

/// <summary>
/// The one component of type T in the scene, for components that are not singletons
/// themselves: found on first use, or made on a new object when the scene has none.
/// </summary>
public static class MonoSingleton<T> where T : Component
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = Object.FindObjectOfType<T>();
            }
            if (s_Instance == null)
            {
                s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return s_Instance;
        }
    }
}
