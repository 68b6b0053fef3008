using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Utils
{
    /// <summary>
    /// Extension methods for walking a Unity transform hierarchy. They list direct children and
    /// find components first on the object itself, then in its children or parents. The GameObject
    /// and Component overloads forward to the Transform versions.
    /// </summary>
    public static class TransformExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<Transform> GetChildren(this Transform t)
        {
            // Enumerating a Transform yields only its direct children, inactive ones included.
            foreach (Transform child in t)
            {
                yield return child;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetComponentInOrOnChildren<T>(this Transform t)
        {
            var result = t.GetComponent<T>();
            if (result != null)
            {
                return result;
            }
            {
                // Unity's GetComponentInChildren searches depth-first and skips inactive objects
                // by default.
                return t.GetComponentInChildren<T>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetComponentInOrOnChildren<T>(this GameObject g)
        {
            return g.transform.GetComponentInOrOnChildren<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetComponentInOrOnChildren<T>(this Component c)
        {
            return c.transform.GetComponentInOrOnChildren<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetComponentInOrOnParent<T>(this Transform t)
        {
            // Checks the object itself before searching upward with GetComponentInParent.
            var result = t.GetComponent<T>();
            if (result != null) return result;
            else
            {
                return t.GetComponentInParent<T>();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetComponentInOrOnParent<T>(this GameObject g)
        {
            return g.transform.GetComponentInOrOnParent<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T GetComponentInOrOnParent<T>(this Component c)
        {
            return c.transform.GetComponentInOrOnParent<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<T> GetComponentsInOrOnChildren<T>(this GameObject g)
        {
            return g.transform.GetComponentsInOrOnChildren<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<T> GetComponentsInOrOnChildren<T>(this Component c)
        {
            return c.transform.GetComponentsInOrOnChildren<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<T> GetComponentsInOrOnChildren<T>(this Transform t)
        {
            // Takes at most one component per transform, the first that GetComponent finds, and
            // then recurses depth-first into every child. Results come lazily in hierarchy order,
            // and inactive children are included because GetChildren does not filter them.
            var result = t.GetComponent<T>();
            if (result != null) yield return result;
            foreach (Transform child in t.GetChildren())
            {
                foreach (var cd in child.GetComponentsInOrOnChildren<T>())
                {
                    yield return cd;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<T> GetComponentsInOrOnParent<T>(this Transform t)
        {
            // Returns every match on this object when it has any. Only when it has none does it
            // call GetComponentsInParent, which starts at this object and skips inactive ones by
            // default.
            var result = t.GetComponents<T>();
            if (result != null && result.Length > 0)
                return result;
            else
            {
                return t.GetComponentsInParent<T>();
            }
        }
    }
}
