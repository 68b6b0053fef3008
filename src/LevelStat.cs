/*
 * Generic base for stats that grow with level. Base and IncrementPerLevel are plain values of the
 * primitive K, and each subclass defines GetValueAtLevel from them.
 */
using System;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

[Serializable]
public abstract class LevelStat<T, K, L> : LevelStat where T : ModifiablePrimitive<K, L>, new() where K : struct, IComparable, IFormattable, IConvertible, IComparable<K>, IEquatable<K> where L : PrimitiveModifier<K> {
	public K Base;

	[Obsolete("Use Base instead")]
	[HideInInspector]
	public T BaseValue;
	public K IncrementPerLevel;

	public abstract K GetValueAtLevel(int level);

	public LevelStat() { }
}
