/*
 * Tests an objective state against an ObjectiveStateFilter. Both the editor helper's active-filter
 * check and a state match must hold for a true result.
 */
using SYSALIN.Space;
using SYSALIN.Game.Player;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios
{
    public static partial class ObjectiveStateFilterExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValid(this ObjectiveStateFilter filter, ObjectiveState state)
        {
            bool isActiveFilterValid = OrbitObjectEditorHelper.IsActiveFilterValid(filter, state);
            bool isStateMatch = false;
            // Only the five states below can match; any other state, such as INACTIVE, gives false
            // whatever the filter. Aliases share the branch of their value, so Failed and Counted
            // take the Abandoned case and Complete takes the Completed case. Example:
            // WaitingOrCompleted matches Completed and Waiting but not Ongoing.
            switch(state)
            {
                case (ObjectiveState.Abandoned):
                {
                    isStateMatch = (filter == ObjectiveStateFilter.Abandoned || filter == ObjectiveStateFilter.OngoingAndAbandoned || filter == ObjectiveStateFilter.NotStartedAndAbandoned || filter == ObjectiveStateFilter.WaitingOrAbandoned || filter == ObjectiveStateFilter.All);
                    break;
                }

                case (ObjectiveState.Completed):
                {
                    isStateMatch = (filter == ObjectiveStateFilter.Completed || filter == ObjectiveStateFilter.OngoingAndCompleted || filter == ObjectiveStateFilter.NotStartedAndCompleted || filter == ObjectiveStateFilter.WaitingOrCompleted || filter == ObjectiveStateFilter.All);
                    break;
                }

                case (ObjectiveState.Ongoing):
                {
                    isStateMatch = (filter == ObjectiveStateFilter.Ongoing || filter == ObjectiveStateFilter.OngoingAndAbandoned || filter == ObjectiveStateFilter.OngoingAndCompleted || filter == ObjectiveStateFilter.WaitingOrOngoing || filter == ObjectiveStateFilter.All);
                    break;
                }

                case (ObjectiveState.NotStarted):
                {
                    isStateMatch = (filter == ObjectiveStateFilter.NotStarted || filter == ObjectiveStateFilter.NotStartedAndAbandoned || filter == ObjectiveStateFilter.NotStartedAndCompleted || filter == ObjectiveStateFilter.WaitingOrNotStarted || filter == ObjectiveStateFilter.All);
                    break;
                }

                case (ObjectiveState.Waiting):
                {
                    isStateMatch = (filter == ObjectiveStateFilter.Waiting || filter == ObjectiveStateFilter.WaitingOrAbandoned || filter == ObjectiveStateFilter.WaitingOrCompleted || filter == ObjectiveStateFilter.WaitingOrOngoing || filter == ObjectiveStateFilter.WaitingOrNotStarted || filter == ObjectiveStateFilter.All);
                    break;
                }
            }
            
            return isActiveFilterValid && isStateMatch;
        }
    }
}
