using SYSALIN.Game.Scenarios;

namespace SYSALIN.Space
{
    /// <summary>
    /// Checks the objective-state filters that orbit objects and scenario conditions are set up with.
    /// </summary>
    public static class OrbitObjectEditorHelper
    {
        /// <summary>
        /// True when the filter is active: it selects at least one objective state. A filter of
        /// None lets no state through, whatever the state is.
        /// </summary>
        public static bool IsActiveFilterValid(ObjectiveStateFilter filter, ObjectiveState state)
        {
            return filter != ObjectiveStateFilter.None;
        }
    }
}
