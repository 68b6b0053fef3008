namespace SYSALIN.Network
{
    /// <summary>
    /// The keys of the custom properties a player carries in the room.
    /// </summary>
    public static class PropertyNames
    {
        public const string ACTOR_DECAL_NUMBER = "actorDecalNumber";
        public const string CLONE_PLAYER = "clonePlayer";
        public const string PLAYER_COLOR_SCHEME_PRIMARY = "playerColorSchemePrimary";
        public const string TRAIL_GUID = "trailGuid";
        public const string WARNING_MESSAGE = "warningMessage";
    }
}
