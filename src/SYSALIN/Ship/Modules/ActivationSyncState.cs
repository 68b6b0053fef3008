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
        SyncSuccess,

        /// <summary>
        /// The engine's charging as the sync follows it; Off is the same as None, Success and
        /// Synced the same as SyncSuccess, Failure the same as SyncFail.
        /// </summary>
        Off = None,
        Charging = 4,
        EngineStartedCharging = 5,
        EngineStopCharging = 6,
        EngineFullyCharged = 7,
        Success = SyncSuccess,
        Synced = SyncSuccess,
        Failure = SyncFail
    }
}
