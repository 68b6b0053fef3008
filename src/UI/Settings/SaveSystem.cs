using System.Collections.Generic;

namespace SaveSystem
{
    /// <summary>
    /// The save system as the settings UI reaches it: it keeps the navigators registered with it.
    /// </summary>
    public static class SaveSystem
    {
        /// <summary>
        /// The navigators registered so far, in order of registration.
        /// </summary>
        public static readonly List<NavigatorVE> Navigators = new List<NavigatorVE>();

        /// <summary>
        /// Registers a navigator once; a second registration of the same navigator is ignored.
        /// </summary>
        public static void RegisterVENavigator(NavigatorVE navigator)
        {
            if (navigator != null && !Navigators.Contains(navigator))
            {
                Navigators.Add(navigator);
            }
        }
    }
}
