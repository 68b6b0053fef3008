using System;
using System.Collections.Generic;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Flag checks on enums, with the answers kept so repeated checks are cheap.
    /// </summary>
    public static class EnumUtils
    {
        public static readonly Dictionary<(Type, long, long), bool> cache = new Dictionary<(Type, long, long), bool>();

        /// <summary>
        /// True when the value shares a flag with the flags (the value itself when it is None).
        /// </summary>
        public static bool HasFlagCachedOverride<T>(T value, T flags) where T : struct, Enum
        {
            long v = Convert.ToInt64(value);
            long f = Convert.ToInt64(flags);
            var key = (typeof(T), v, f);
            if (!cache.TryGetValue(key, out bool result))
            {
                result = v == 0 ? f == 0 : (v & f) != 0;
                cache[key] = result;
            }
            return result;
        }

        /// <summary>
        /// Every value of the enum, in declaration order.
        /// </summary>
        public static T[] GetValues<T>() where T : struct, Enum
        {
            return (T[])Enum.GetValues(typeof(T));
        }
    }
}
