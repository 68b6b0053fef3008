namespace SYSALIN.Game.Core
{
    /// <summary>
    /// Developer switches read by the scenario tools while they validate content.
    /// </summary>
    public static class DevOptions
    {
        /// <summary>
        /// Whether a missing reference found during validation is reported in red; nested
        /// validations switch it off for their duration.
        /// </summary>
        public static bool EnableMissingReferenceRedText = true;
    }
}
