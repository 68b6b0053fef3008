namespace UI.Core
{
    /// <summary>
    /// Bounds on whole numbers.
    /// </summary>
    public static class IntExtensions
    {
        /// <summary>
        /// The larger of the value and min.
        /// </summary>
        public static int Max(this int value, int min)
        {
            return value > min ? value : min;
        }
    }
}
