using Sirenix.Serialization;

namespace SYSALIN.Ship.Modules
{
    public enum CarryableFactoryProcessState : byte
    {
        /// <summary>
        /// Byte-backed; the listed order is Inactive, Closing, Working, Opening.
        /// </summary>
        Inactive,
        Closing,
        Working,
        Opening,

        /// <summary>
        /// The print and recycle cycle: Idle (the same value as Inactive), Waiting while the work
        /// runs, Finishing while the result is handed out.
        /// </summary>
        Idle = Inactive,
        Waiting = 4,
        Finishing = 5,

        /// <summary>
        /// The printer's and the recycler's own steps, and the outcome of a failed run.
        /// </summary>
        Printing = 6,
        Ready = 7,
        Activating = 8,
        Deactivating = 9,
        Failed = 10,
        WARM_UP = 11,
        STARTED = 12,
    }
}
