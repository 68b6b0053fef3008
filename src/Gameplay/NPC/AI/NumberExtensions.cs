using System;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Whole-number reads of the network clock's doubles.
    /// </summary>
    public static class NumberExtensions
    {
        /// <summary>
        /// The value rounded to the nearest whole number (halves away from zero).
        /// </summary>
        public static int ROUND(this double value)
        {
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }
    }
}
