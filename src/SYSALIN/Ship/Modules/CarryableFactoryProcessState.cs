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
    }
}
