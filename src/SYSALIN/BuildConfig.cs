namespace SYSALIN
{
    /// <summary>
    /// What kind of build this is. A live build is the one shipped to players; this build is a
    /// development build unless the program sets Live.
    /// </summary>
    public static class BuildConfig
    {
        public static bool Live { get; set; }
    }
}
