namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// The resource paths of the objects a scout places.
    /// </summary>
    public static class Resources
    {
        public const string TrackerPath = "Tracker";
    }
}
