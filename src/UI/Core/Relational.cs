namespace UI.Core
{
    /// <summary>
    /// Comparisons between whole numbers.
    /// </summary>
    public static class Relational
    {
        /// <summary>
        /// Puts value within min and max into result: below min gives min, else above max gives
        /// max (so with max below min, anything at or above min gives max).
        /// </summary>
        public static void Clamp(int value, int min, int max, out int result)
        {
            if (value < min)
            {
                result = min;
            }
            else if (value > max)
            {
                result = max;
            }
            else
            {
                result = value;
            }
        }
    }
}
