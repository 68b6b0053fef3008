/*
 * Shortcuts that test an ActivationSyncState for the success value or the failure value; any other
 * state makes both return false.
 */
namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// How a sync ended.
    /// </summary>
    public static class ActivationSyncStateExtensions
    {
        public static bool IsSucceeded(this ActivationSyncState state) => state == ActivationSyncState.SyncSuccess;

        public static bool IsFailed(this ActivationSyncState state) => state == ActivationSyncState.SyncFail;
    }
}
