namespace SYSALIN.Profile
{
    /// <summary>
    /// What the session was booted with: the progress id of the quest last active, null or empty
    /// when there is none.
    /// </summary>
    public static class SessionBootProfile
    {
        public static string LastActiveProgressId { get; set; }
    }
}
