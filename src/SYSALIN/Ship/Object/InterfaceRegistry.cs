using System.Collections.Generic;

namespace SYSALIN.Ship.Object
{
    /// <summary>
    /// Objects registered under the interfaces they implement, so a caller can find one without
    /// a scene reference.
    /// </summary>
    public static class InterfaceRegistry
    {
        private static readonly List<object> registered = new List<object>();

        /// <summary>
        /// Adds the object once; later searches find it under every interface it implements.
        /// </summary>
        public static void Register(object implementation)
        {
            if (implementation != null && !registered.Contains(implementation))
                registered.Add(implementation);
        }

        public static void Unregister(object implementation)
        {
            registered.Remove(implementation);
        }

        /// <summary>
        /// The first registered object that implements T (Unity objects destroyed since are
        /// skipped); false when none does.
        /// </summary>
        public static bool TryFindImplementations<T>(out T implementation) where T : class
        {
            foreach (var candidate in registered)
            {
                if (candidate is UnityEngine.Object unityObject && unityObject == null)
                    continue;
                if (candidate is T found)
                {
                    implementation = found;
                    return true;
                }
            }

            implementation = null;
            return false;
        }
    }
}
