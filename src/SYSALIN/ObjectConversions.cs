using System;
using System.Globalization;

namespace SYSALIN
{
    /// <summary>
    /// Reads values that arrive untyped, like instantiation data.
    /// </summary>
    public static class ObjectConversions
    {
        public static int ToInt32(this object value)
        {
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }
    }
}
