namespace ToolClasses
{
    /// <summary>
    /// The ids of the sources that pause play or ask for the cursor.
    /// </summary>
    public static class Pausing
    {
        public const string PauseIdPowerLoss = "PowerLoss";

        public const string SolarSystemMapViewEventId = "SolarSystemMapView";
    }
}
