/*
 * Holds static helpers that move points between local and world space, using double3 positions and
 * a float quaternion.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using DG.Tweening.Core;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Serialization;
using Debug = UnityEngine.Debug;

public partial class CalcValidate : MonoBehaviour
{
    [FormerlySerializedAs("RelativePos")] public Vector3 PlatformPos;
    [FormerlySerializedAs("RelativeRot")] public Vector3 PlatformRot;

    public Vector3 RelativePos;
    public Vector3 CurrentPos;
    public void Test()
    {
        RelativePos = CalcInvMethod(transform.position, RelativePos).ToVector3();
    }

    /// <summary>
    /// Subtracts the origin, then rotates by the inverse rotation. For example, origin (10,0,0) and
    /// point (12,0,0) with identity rotation give (2,0,0).
    /// </summary>
    public static double3 InverseTransformPoint(double3 worldPosition, quaternion rotation, double3 position)
    {
        return math.mul(math.inverse(rotation), (float3)(worldPosition - position));
    }
    /// <summary>
    /// Rotates the local point and adds worldPosition, which acts as the origin.
    /// </summary>
    public static double3 TransformPoint(double3 worldPosition, quaternion rotation, double3 localPosition)
    {
        return worldPosition + math.mul(rotation, (float3)localPosition);
    }
}
