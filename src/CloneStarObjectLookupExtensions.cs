using SYSALIN;
using UnityEngine;

/// <summary>
/// The game object behind an engine object: the clone-star object it is, or the one on its
/// game object.
/// </summary>
public static class CloneStarObjectLookupExtensions
{
    /// <summary>
    /// The clone-star object the engine object is or carries; null when there is none.
    /// </summary>
    public static object CSO(this UnityEngine.Object obj)
    {
        switch (obj)
        {
            case AbstractCloneStarObject cloneStarObject:
                return cloneStarObject;
            case GameObject gameObject:
                return gameObject.GetComponent<AbstractCloneStarObject>();
            case Component component:
                return component.GetComponent<AbstractCloneStarObject>();
            default:
                return null;
        }
    }
}
