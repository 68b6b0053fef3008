namespace SYSALIN.Profile
{
    public partial class CGNetworkManager
    {
        /// <summary>Seconds the synced states are interpolated over.</summary>
        public const float STATE_INTERPOLATION_TIME = 0.1f;
    }
}
