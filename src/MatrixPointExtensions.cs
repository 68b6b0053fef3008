using UnityEngine;

/// <summary>
/// Moving points between spaces with a transform matrix.
/// </summary>
public static class MatrixPointExtensions
{
    /// <summary>
    /// The point expressed in the local space of the localToWorld matrix.
    /// </summary>
    public static Vector3 InverseTransformPointMatrix(this Vector3 point, Matrix4x4 localToWorld)
    {
        return localToWorld.inverse.MultiplyPoint3x4(point);
    }
}
