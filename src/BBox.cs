/*
 * Axis-aligned box stored as min and max corners, with size, center, volume, point containment and
 * an overlap test against an integer coordinate range.
 */
using System;
using System.Runtime.CompilerServices;
using Unity.Mathematics;
using UnityEngine;

[Serializable]
public struct BBox
{
  public float3 min, max;
  public float3 Size
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get => max - min;
  }

  public float3 Center
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get => .5f * (min + max);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool operator ==(BBox a, BBox b)
  {
    // Compares each float component exactly, and GetHashCode combines the same two corners, so
    // equal boxes hash alike.
    return a.min.Equals(b.min) && a.max.Equals(b.max);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool operator !=(BBox a, BBox b) => !(a == b);

  [MethodImpl(MethodImplOptions.NoInlining)]
  public BBox(float3 min, float3 max)
  {
    this.min = min;
    this.max = max;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool Contains(float3 p)
  {
    // Faces count as inside: a point lying exactly on min or max on any axis returns true.
    return !(p.x < this.min.x || p.y < this.min.y || p.z < this.min.z
    || p.x > this.max.x || p.y > this.max.y || p.z > this.max.z);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public override bool Equals(object obj) => obj is BBox other && this == other;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public override int GetHashCode() => min.GetHashCode() ^ max.GetHashCode();

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IntersectsMinMax(int3 minCoord, int3 maxCoord)
  {
    // The integer range and the box are both inclusive, so touching counts: with max.x 2 and
    // minCoord.x 2 the test still passes on x.
    if (maxCoord.x < min.x || maxCoord.y < min.y || maxCoord.z < min.z
        || minCoord.x > max.x || minCoord.y > max.y || minCoord.z > max.z) return false;
    return true;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public float Volume()
  {
    var size = Size;
    return size.x * size.y * size.z;
  }
}
