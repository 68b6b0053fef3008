namespace UI.ObjectMarker
{
    /// <summary>
    /// Names of a sector's events; each is raised as the sector's name, a dot and the name.
    /// </summary>
    public static class GameSectorConst
    {
        public const string EventUpdate = "Update";
        public const string EventObjectAdded = "ObjectAdded";
        public const string EventObjectRemoved = "ObjectRemoved";
    }
}
