// Stand-in for Photon's utilities add-on (Photon.Utilities): the flag helpers the game calls.
using System;

namespace Photon.Utilities
{
    /// <summary>Helpers on [Flags] enums.</summary>
    public static class FlagsExtensions
    {
        /// <summary>True when the two values share at least one flag.</summary>
        public static bool HasUnion<T>(this T value, T flags) where T : struct, Enum
        {
            return (Bits(value) & Bits(flags)) != 0;
        }

        private static ulong Bits<T>(T value) where T : struct, Enum
        {
            return Type.GetTypeCode(Enum.GetUnderlyingType(typeof(T))) == TypeCode.UInt64
                ? Convert.ToUInt64(value)
                : unchecked((ulong)Convert.ToInt64(value));
        }
    }
}
