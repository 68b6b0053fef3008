namespace UI.Core
{
    /// <summary>
    /// Shared UI timings, in milliseconds.
    /// </summary>
    public static partial class UITimes
    {
        /// <summary>
        /// How often tooltips waiting for a rebuild are rebuilt.
        /// </summary>
        public const long TOOLTIP_UPDATE_TIME = 500;
    }
}
