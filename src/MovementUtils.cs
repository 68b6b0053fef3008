/*
 * Caps length at one but also lengthens shorter vectors: 0.5 becomes 0.75.
 */
using UnityEngine;

public static class MovementUtils
{
    public static Vector3 LimitLengthToOne (Vector3 v)
    {
        return Vector3.Lerp(v, v.normalized, v.magnitude);
    }
}
