namespace UI.Core
{
    public static partial class UITimes
    {
        /// <summary>
        /// The short wait before a popup opens quickly.
        /// </summary>
        public const long FAST_START = 100;
    }
}
