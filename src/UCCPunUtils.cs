/*
 * Threshold checks that say whether two positions, look distances or rotations differ by more than
 * a fixed tolerance.
 */
using UnityEngine;

public static class UCCPunUtils
{
    /// <summary>
    /// The rotation tolerance is in degrees, as Quaternion.Angle and Vector3.Angle return degrees;
    /// the other two are distances.
    /// </summary>
    public const float ROTATION_MAX_DELTA = 2f;
    public const float POSITION_MAX_DELTA = 0.1f;
    public const float LOOK_DISTANCE_MAX_DELTA = 0.2f;
    /// <summary>
    /// Strictly greater: points exactly 0.1 apart count as within tolerance, points 0.11 apart as
    /// outside.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool OutsidePositionDistanceDelta(Vector3 a, Vector3 b) => (Vector3.Distance(a, b) > POSITION_MAX_DELTA);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool OutsideSyncLookDistanceDelta(float a, float b) => (Mathf.Abs(a - b) > LOOK_DISTANCE_MAX_DELTA);
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool OutsideSyncLookDistanceDelta(Vector3 a, Vector3 b) => (Vector3.Distance(a, b) > LOOK_DISTANCE_MAX_DELTA);
    /// <summary>
    /// Plain difference with no wrap-around, so 359 and 1 differ by 358 and count as outside.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool OutsideSyncRotationDelta(float a, float b) => Mathf.Abs(a - b) > ROTATION_MAX_DELTA;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool OutsideSyncRotationDelta(Quaternion a, Quaternion b) => Quaternion.Angle(a, b) > ROTATION_MAX_DELTA;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool OutsideSyncRotationDelta(Vector3 a, Vector3 b) => Vector3.Angle(a, b) > ROTATION_MAX_DELTA;
}
