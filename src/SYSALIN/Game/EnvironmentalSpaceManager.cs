namespace SYSALIN.Game
{
    /// <summary>
    /// Names of the message hub events for the object that carries the camera (the local player)
    /// entering the ship's space and leaving it (EnvironmentalObjectManager publishes them).
    /// </summary>
    public static class EnvironmentalSpaceManager
    {
        public const string ObjectWithCameraEnteredSpaceEvent = "EnvironmentalSpaceManager.ObjectWithCameraEnteredSpace";
        public const string ObjectWithCameraLeftSpaceEvent = "EnvironmentalSpaceManager.ObjectWithCameraLeftSpace";
    }
}
