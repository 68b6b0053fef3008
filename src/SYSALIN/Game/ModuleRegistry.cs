using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// The abilities modules can activate, by id.
    /// </summary>
    public static class ModuleRegistry
    {
        public static readonly Dictionary<string, object> Activatables = new Dictionary<string, object>();

        public static void Register(string id, object activatable)
        {
            if (!string.IsNullOrEmpty(id))
                Activatables[id] = activatable;
        }

        /// <summary>
        /// The ability registered under the id; null when none is.
        /// </summary>
        public static object GetActivatable(string id)
        {
            return id != null && Activatables.TryGetValue(id, out var activatable) ? activatable : null;
        }
    }
}
