/*
 * Bounding-box helpers: fitting an axis-aligned box around a transformed box, and the squared
 * distance from a point to a box.
 */
using Unity.Mathematics;
using UnityEngine;

public static class BBoxUtil
{
  /// <summary>
  /// All eight 0/1 combinations of x, y and z, with x changing fastest, then y, then z.
  /// </summary>
  public static readonly int3[] ENCAPSULATE_INDEX_SEQUENCE =
    new int3[]
    {
      new(0, 0, 0), new(1, 0, 0), new(0, 1, 0), new(1, 1, 0),
      new(0, 0, 1), new(1, 0, 1), new(0, 1, 1), new(1, 1, 1),
    };

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public static BBox EncapsulatedOrientedBounds(BBox bbox, Matrix4x4 mat)
  {
    // Keeps only the top three rows, so translation is applied but any projective bottom row is
    // ignored and no divide happens.
    var matrix = new float3x4(
      mat.m00, mat.m01, mat.m02, mat.m03,
      mat.m10, mat.m11, mat.m12, mat.m13,
      mat.m20, mat.m21, mat.m22, mat.m23);
    var tmin = bbox.min;
    var tmax = bbox.max;
    var v0 = math.mul(matrix, new float4(tmin.x, tmin.y, tmin.z, 1f));
    var v1 = math.mul(matrix, new float4(tmax.x, tmin.y, tmin.z, 1f));
    var v2 = math.mul(matrix, new float4(tmax.x, tmax.y, tmin.z, 1f));
    var v3 = math.mul(matrix, new float4(tmin.x, tmax.y, tmin.z, 1f));
    // Corners are transformed in two groups of four, one at min z and one at max z, and the final
    // return merges both; a unit box rotated 45 degrees about Z spans x -0.707 to 0.707, y 0 to
    // 1.414, z 0 to 1.
    var b = new BBox(
      math.min(math.min(v0, v1), math.min(v2, v3)),
      math.max(math.max(v0, v1), math.max(v2, v3)));
    v0 = math.mul(matrix, new float4(tmin.x, tmin.y, tmax.z, 1f));
    v1 = math.mul(matrix, new float4(tmax.x, tmin.y, tmax.z, 1f));
    v2 = math.mul(matrix, new float4(tmax.x, tmax.y, tmax.z, 1f));
    v3 = math.mul(matrix, new float4(tmin.x, tmax.y, tmax.z, 1f));
    var c = new BBox(
      math.min(math.min(v0, v1), math.min(v2, v3)),
      math.max(math.max(v0, v1), math.max(v2, v3)));

    return new BBox(math.min(b.min, c.min), math.max(b.max, c.max));
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public static float SqDistPointAABB(Vector3 p, Vector3 bbmin, Vector3 bbmax)
  {
    // Adds the squared excess on each axis where p lies outside, so a point inside or on the box
    // gives 0, and p (3,0,0) against the unit box gives 4.
    var sqDist = 0f;

    if (p.x < bbmin.x) sqDist += (bbmin.x - p.x) * (bbmin.x - p.x);
    if (p.y < bbmin.y) sqDist += (bbmin.y - p.y) * (bbmin.y - p.y);
    if (p.z < bbmin.z) sqDist += (bbmin.z - p.z) * (bbmin.z - p.z);
    if (p.x > bbmax.x) sqDist += (p.x - bbmax.x) * (p.x - bbmax.x);
    if (p.y > bbmax.y) sqDist += (p.y - bbmax.y) * (p.y - bbmax.y);
    if (p.z > bbmax.z) sqDist += (p.z - bbmax.z) * (p.z - bbmax.z);

    return sqDist;
  }
}
