namespace SYSALIN.Cloud.Authenticate
{
    /// <summary>
    /// Secret strings that are kept out of the repository; a build without them hands back empty
    /// strings.
    /// </summary>
    public class BasicSecureAssetStrings
    {
        /// <summary>
        /// The temporary voice chat token for development cloud builds; empty when not provided.
        /// </summary>
        public string GetTempCloudDevAssetTokenString()
        {
            return string.Empty;
        }
    }
}
