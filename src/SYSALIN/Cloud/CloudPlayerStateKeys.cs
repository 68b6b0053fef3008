namespace SYSALIN.Cloud
{
    /// <summary>
    /// Keys of the player state kept in the cloud beside the profile data.
    /// </summary>
    public static class CloudPlayerStateKeys
    {
        public const string Achievements = CloudHelper.ACHIEVEMENT_COMPLETE;
    }
}
