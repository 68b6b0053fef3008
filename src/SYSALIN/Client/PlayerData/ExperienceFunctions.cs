/*
 * Converts a level to experience as level squared times 20 / 5.8, and converts back with a square
 * root cut down to an int.
 */
using System;

namespace SYSALIN.Client.PlayerData
{
    public static class ExperienceFunctions
    {
        public static long LevelToExperience(double v)
        {
            return (long)(v * (v / 5.8) * 20);
        }

        public static int ExperienceToLevel(long experience)
        {
            // Because the result is truncated, a round trip can come back one level low: level 5
            // gives 86 xp, which maps back to level 4.
            return (int)System.Math.Sqrt(experience * 5.8 / 20);
        }
    }
}
