using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Finding components and children around an object: on it, above it, below it, or either way;
/// by name, and the object's path in its hierarchy.
/// </summary>
public static partial class ComponentLookupExtensions
{
    /// <summary>
    /// The component on the object (or, with includeChildren, on it or below it), handed out.
    /// </summary>
    public static bool HasComponent<T>(this GameObject gameObject, out T component, bool includeChildren = false)
    {
        component = includeChildren ? gameObject.GetComponentInChildren<T>(true) : gameObject.GetComponent<T>();
        return component != null;
    }

    public static bool HasComponent<T>(this Component owner, out T component, bool includeChildren = false)
    {
        return owner.gameObject.HasComponent(out component, includeChildren);
    }

    public static bool TryGetComponentInParent<T>(this GameObject gameObject, out T component)
    {
        component = gameObject.GetComponentInParent<T>();
        return component != null;
    }

    public static bool TryGetComponentInParent<T>(this Component owner, out T component)
    {
        return owner.gameObject.TryGetComponentInParent(out component);
    }

    /// <summary>
    /// The component on the object or above it, else below it.
    /// </summary>
    public static bool TryGetComponentInBothDirections<T>(this Component owner, out T component)
    {
        component = owner.gameObject.GetComponentInChildrenOrParent<T>();
        return component != null;
    }

    public static T GetComponentInChildrenOrParent<T>(this GameObject gameObject)
    {
        T component = gameObject.GetComponentInParent<T>();
        if (component == null)
        {
            component = gameObject.GetComponentInChildren<T>(true);
        }
        return component;
    }

    /// <summary>
    /// The component on the object or below it, inactive children included when asked.
    /// </summary>
    public static T FindComponent<T>(this GameObject gameObject, bool includeInactive)
    {
        return gameObject.GetComponentInChildren<T>(includeInactive);
    }

    public static T FindInParent<T>(this Transform transform)
    {
        return transform.GetComponentInParent<T>();
    }

    /// <summary>
    /// The components on the transform's own children, not deeper.
    /// </summary>
    public static T[] GetComponentsInDirectChildren<T>(this Transform transform)
    {
        var found = new List<T>();
        for (int i = 0; i < transform.childCount; i++)
        {
            found.AddRange(transform.GetChild(i).GetComponents<T>());
        }
        return found.ToArray();
    }

    /// <summary>
    /// The first transform below this one with the name, searched depth first; null when none.
    /// </summary>
    public static Transform FindChildByName(this Transform transform, string childName)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.name == childName)
            {
                return child;
            }
            Transform deeper = child.FindChildByName(childName);
            if (deeper != null)
            {
                return deeper;
            }
        }
        return null;
    }

    public static float Distance(this Transform transform, Transform other)
    {
        return Vector3.Distance(transform.position, other.position);
    }

    /// <summary>
    /// The component of type T on the object, added first when it has none.
    /// </summary>
    public static void SetIfNeededComponent<T>(this GameObject gameObject, out T component) where T : Component
    {
        component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }
    }

    /// <summary>
    /// The names from the root down to the object, joined by slashes.
    /// </summary>
    public static string GetPathToRoot(this GameObject gameObject)
    {
        var path = new StringBuilder(gameObject.name);
        for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
        {
            path.Insert(0, parent.name + "/");
        }
        return path.ToString();
    }

    /// <summary>
    /// World-space bounds expressed in the transform's local space (the box around the eight
    /// transformed corners).
    /// </summary>
    public static Bounds InverseTransformBounds(this Transform transform, Bounds worldBounds)
    {
        Vector3 center = worldBounds.center;
        Vector3 extents = worldBounds.extents;
        var local = new Bounds(transform.InverseTransformPoint(center), Vector3.zero);
        for (int x = -1; x <= 1; x += 2)
        {
            for (int y = -1; y <= 1; y += 2)
            {
                for (int z = -1; z <= 1; z += 2)
                {
                    Vector3 corner = center + Vector3.Scale(extents, new Vector3(x, y, z));
                    local.Encapsulate(transform.InverseTransformPoint(corner));
                }
            }
        }
        return local;
    }
}
