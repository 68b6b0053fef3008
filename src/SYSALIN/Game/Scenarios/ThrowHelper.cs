/*
 * Throws ArgumentNullException, naming the parameter, when a value is null; otherwise it returns
 * without doing anything.
 */
using System;

namespace SYSALIN
{
    /// <summary>
    /// Argument checks that throw.
    /// </summary>
    public static class ThrowHelper
    {
        public static void ThrowIfNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
