using System;
using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// The accessibility activities the player switched on, one of each kind.
    /// </summary>
    public static class PlayerAccessibilityPrefs
    {
        private static readonly Dictionary<Type, AccessibilityActivity> activities = new Dictionary<Type, AccessibilityActivity>();

        /// <summary>
        /// The activity of this kind; made, switched off, on first use.
        /// </summary>
        public static T GetActivity<T>() where T : AccessibilityActivity, new()
        {
            if (!activities.TryGetValue(typeof(T), out AccessibilityActivity activity))
            {
                activity = new T();
                activities[typeof(T)] = activity;
            }

            return (T)activity;
        }
    }
}
