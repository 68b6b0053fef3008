namespace SYSALIN.Ship
{
    /// <summary>
    /// The bus keys on which environmental objects are announced as they enter and leave space.
    /// </summary>
    public static class EnvironmentalObjectManager
    {
        public const string EVENT_OBJECT_ENTERED_SPACE = "EnvironmentalObjectManager.ObjectEnteredSpace";
        public const string EVENT_OBJECT_LEFT_SPACE = "EnvironmentalObjectManager.ObjectLeftSpace";
    }
}
