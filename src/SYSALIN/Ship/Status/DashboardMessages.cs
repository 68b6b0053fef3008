namespace SYSALIN.Ship.Status
{
    /// <summary>
    /// The ids of the dashboard's own messages, which no voice table holds.
    /// </summary>
    public static class DashboardMessages
    {
        /// <summary>
        /// The warning that the ship's vital systems are initializing.
        /// </summary>
        public const string VitalInitWarningMessageId = "VitalInitWarning";

        /// <summary>
        /// The notice that every device is initializing.
        /// </summary>
        public const string VitalInitAllDeviceMessageId = "VitalInitAllDevice";
    }
}
