/*
 * A 192-bit identifier held in three longs, with value equality, hashing, a zero check and a
 * space-separated text form.
 */
using System;
using System.Runtime.CompilerServices;
using Unity.Mathematics;
using UnityEngine;
using Random = System.Random;

[Serializable]
public struct UUID : IEquatable<UUID>
{
  [SerializeField]
  public long key0, key1, key2;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static UUID CreateNew()
  {
    // Each key joins the first four bytes of two new Guids: one fills the high 32 bits, the other
    // the low 32, and casting through uint keeps a negative low half from sign-extending over the
    // high bits.
    long key0 = ((long)((ulong)BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0)) << 32) | ((long)((uint)BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0)));
    long key1 = ((long)((ulong)BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0)) << 32) | ((long)((uint)BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0)));
    long key2 = ((long)((ulong)BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0)) << 32) | ((long)((uint)BitConverter.ToInt32(Guid.NewGuid().ToByteArray(), 0)));
    return new UUID { key0 = key0, key1 = key1, key2 = key2 };
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool operator ==(UUID x, UUID y)
  {
    return x.key0 == y.key0 && x.key1 == y.key1 && x.key2 == y.key2;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public static bool operator !=(UUID x, UUID y)
  {
    return !(x == y);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IsValid()
  {
    // Reports false only when all three keys are zero, as in default(UUID).
    return key0 != 0 || key1 != 0 || key2 != 0;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool Equals(UUID other)
  {
    return other == this;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public override bool Equals(object obj)
  {
    return obj is UUID uuid && this == uuid;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public override int GetHashCode()
  {
    // XOR of the three key hashes, consistent with == comparing all three keys.
    return key0.GetHashCode() ^ key1.GetHashCode() ^ key2.GetHashCode();
  }
  
  [MethodImpl(MethodImplOptions.NoInlining)]
  public override string ToString()
  {
    return $"{key0} {key1} {key2}";
  }
}
