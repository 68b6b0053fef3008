namespace SharedAssets
{
    /// <summary>
    /// Audio tuning data; only the UI sound list is reached (through a using static import).
    /// </summary>
    public partial class AudioTuning_Data
    {
        /// <summary>
        /// UI audio tuning.
        /// </summary>
        public partial class UIAudio
        {
            /// <summary>
            /// The UI sounds. No caller names a value yet.
            /// </summary>
            public enum SOUND
            {
            }
        }
    }
}
