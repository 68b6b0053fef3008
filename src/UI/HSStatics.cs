namespace UI
{
    using System.Collections.Generic;
    using UI.Core;

    /// <summary>
    /// Shared settings and factories of the HUD's stat displays.
    /// </summary>
    public static partial class HSStatics
    {
        /// <summary>
        /// Names of the stat lists the UI shows.
        /// </summary>
        public static class MainUI
        {
            public const string ModuleUI_StatList = "ModuleUI_StatList";
        }

        /// <summary>
        /// Whether stat lists sort their entries and include the stats of child collections.
        /// </summary>
        public static bool CanSortStats = true;

        /// <summary>
        /// The stat types each list leaves out, by list name.
        /// </summary>
        public static readonly Dictionary<string, HashSet<int>> HiddenStatTypes = new Dictionary<string, HashSet<int>>();

        public static bool IsHidden(string list, int statType)
        {
            return list != null && HiddenStatTypes.TryGetValue(list, out var hidden) && hidden.Contains(statType);
        }

        /// <summary>
        /// A new pip for one stat modifier.
        /// </summary>
        public static PipModifierVE GetModifier()
        {
            return new PipModifierVE();
        }
    }
}
