using UnityEngine;

public static partial class ComponentLookupExtensions
{
    /// <summary>
    /// Walks up from the object (itself first) to the first object whose tag hashes
    /// (Animator.StringToHash) to tagId and hands back its T; null when no such object or it has
    /// no T.
    /// </summary>
    public static T FindInParent<T>(this GameObject gameObject, int tagId) where T : class
    {
        Transform current = gameObject != null ? gameObject.transform : null;
        while (current != null)
        {
            if (Animator.StringToHash(current.gameObject.tag) == tagId)
            {
                return current.GetComponent<T>();
            }
            current = current.parent;
        }
        return null;
    }
}
