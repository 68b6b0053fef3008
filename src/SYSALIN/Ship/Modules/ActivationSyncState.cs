namespace SYSALIN.Ship.Modules
{
    public enum ActivationSyncState
    {
        /// <summary>
        /// None is first, so it is the default value.
        /// </summary>
        None,
        TimerStart,
        SyncFail,
        SyncSuccess
    }
}
