using System;
using System.Runtime.CompilerServices;
using Unity.Mathematics;
using UnityEngine;

[Serializable]
public struct Triangle
{
  public float3 v0, v1, v2;
  public float3 n0, n1, n2;
  public float2 uv0, uv1, uv2;

  public Triangle(float3 v0, float3 v1, float3 v2) : this()
  {
    this.v0 = v0;
    this.v1 = v1;
    this.v2 = v2;
  }

  /// <summary>
  /// The corners by letter: a is v0, b is v1, c is v2.
  /// </summary>
  public float3 a => v0;
  public float3 b => v1;
  public float3 c => v2;

  /// <summary>
  /// True only when all three vertices are exactly zero; normals and UVs are ignored.
  /// </summary>
  public bool IsNull
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    get => v0.Equals(float3.zero) && v1.Equals(float3.zero) && v2.Equals(float3.zero);
  }
}
