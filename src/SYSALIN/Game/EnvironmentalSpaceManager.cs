namespace SYSALIN.Game
{
    /// <summary>
    /// Names of the message hub events for objects that carry the camera going out into space and
    /// back in.
    /// </summary>
    public static class EnvironmentalSpaceManager
    {
        public const string ObjectWithCameraEnteredSpaceEvent = "EnvironmentalSpaceManager.ObjectWithCameraEnteredSpace";
        public const string ObjectWithCameraLeftSpaceEvent = "EnvironmentalSpaceManager.ObjectWithCameraLeftSpace";
    }
}
