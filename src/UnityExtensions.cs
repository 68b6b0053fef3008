/*
 * Extension helpers for destroying objects in both play and edit mode, fetching or adding a
 * component, and setting layers down a hierarchy.
 */
using UnityEngine;

public static class UnityExtensions
{
    public static void SafeDestroy<T>(this T obj, bool assetDelete = false) where T : Object
    {
        // Unity's bool conversion also treats already destroyed objects as false, so they are
        // skipped.
        if (!obj) return;

        // Destroy is deferred to the end of the frame and belongs to play mode; edit mode needs
        // DestroyImmediate.
        if (Application.isPlaying)
        {
            Object.Destroy(obj);
        }
        else
        {
            Object.DestroyImmediate(obj, assetDelete);
        }
    }

    public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
    {
        if (!gameObject.TryGetComponent(out T component))
        {
            component = gameObject.AddComponent<T>();
        }

        return component;
    }

    /// <summary>
    /// Depth-first: sets this object's layer, then recurses into every child of its transform.
    /// </summary>
    public static void SetLayerRecursively(this GameObject gameObject, int layer)
    {
        gameObject.layer = layer;

        foreach (Transform child in gameObject.transform)
        {
            child.gameObject.SetLayerRecursively(layer);
        }
    }
}
