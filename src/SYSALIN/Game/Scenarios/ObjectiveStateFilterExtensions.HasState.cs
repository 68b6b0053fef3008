namespace SYSALIN.Game.Scenarios
{
    public static partial class ObjectiveStateFilterExtensions
    {
        /// <summary>
        /// True when the filter holds every bit of the given state(s); an empty state (None) is
        /// never held.
        /// </summary>
        public static bool HasState(this ObjectiveStateFilter filter, ObjectiveStateFilter state)
        {
            return state != ObjectiveStateFilter.None && (filter & state) == state;
        }
    }
}
