/*
 * Keeps a key-to-value and a value-to-key dictionary in step, so either side can look up the
 * other. Add and Remove update both maps, each indexer reads or writes one map, and Forward and
 * Backward expose read-only views of them.
 */
using System;
using System.Collections.Generic;

public partial class TwoWayDictionary<K, V>
{
  public Dictionary<K, V> forward = new();
  public Dictionary<V, K> backward = new();
  public K this[V key]
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    get => backward[key];
    // The setter writes only the backward map; Add is the call that fills both maps together.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    set => backward[key] = value;
  }
  public V this[K key]
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    get => forward[key];
    // The setter writes only the forward map.
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    set => forward[key] = value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Add(K key, V value)
  {
    // Checks both the forward key and the backward key, so neither map is left with a
    // stale entry.
    if(ContainsKey(key))
        throw new ArgumentException($"Can't add duplicate key {key}");
    // Example: after Add(k1, v1), a call to Add(k2, v1) fails this value check and throws
    // ArgumentException.
    if(backward.ContainsKey(value))
        throw new ArgumentException($"Can't add duplicate value {value}");

    forward[key] = value;
    backward[value] = key;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Add(V key, K value)
  {
    // Mirror of the other Add for callers holding the value side first: key is checked against
    // backward and value against forward.
    if(ContainsKey(key))
        throw new ArgumentException($"Can't add duplicate key {key}");
    if(forward.ContainsKey(value))
        throw new ArgumentException($"Can't add duplicate value {value}");

    forward[value] = key;
    backward[key] = value;
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public bool ContainsKey(V key)
  {
      return this.backward.ContainsKey(key);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public bool ContainsKey(K key)
  {
      return this.forward.ContainsKey(key);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Remove (K key)
  {
    // The indexer throws KeyNotFoundException for a missing key before either map is touched.
    var value = forward[key];
    forward.Remove(key);
    backward.Remove(value);
  }

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

  public void Remove (V value)
  {
    // A missing value throws here the same way, leaving both maps unchanged.
    var key = backward[value];
    backward.Remove(value);
    forward.Remove(key);
  }

  /// <summary>
  /// Read-only interfaces over the live maps, so later Add or Remove calls show through them.
  /// </summary>
  public IReadOnlyDictionary<K, V> Forward
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    get => forward;
  }

  public IReadOnlyDictionary<V, K> Backward
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    get => backward;
  }
}
