using System.Globalization;
using UnityEngine;

/// <summary>
/// A vector written out with each component in a given number format.
/// </summary>
public static partial class Vector3Extensions
{
    /// <summary>
    /// The vector as "(x, y, z)", each component in the given format ("N2" gives two decimals);
    /// the invariant culture keeps the separators fixed.
    /// </summary>
    public static string ToStringHighDetail(this Vector3 vector, string format)
    {
        return "(" + vector.x.ToString(format, CultureInfo.InvariantCulture) + ", "
            + vector.y.ToString(format, CultureInfo.InvariantCulture) + ", "
            + vector.z.ToString(format, CultureInfo.InvariantCulture) + ")";
    }
}
