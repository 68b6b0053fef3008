using System;

namespace Gameplay.Loadout.PassiveModules.Modules
{
    /// <summary>
    /// The extended passive modules' time base: rates given per day are spread over its seconds.
    /// </summary>
    public static class Extended
    {
        /// <summary>
        /// The seconds of one day.
        /// </summary>
        public static float GetSecondsPerDay()
        {
            return (float)TimeSpan.FromDays(1).TotalSeconds;
        }
    }
}
