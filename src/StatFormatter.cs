/*
 * Static helpers that turn a stat value into a normalized number, using its base value and display
 * type, and then format that number as text; by default the format string is "0.##".
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public static class StatFormatter {
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static float Normalize(float value, float baseValue, StatStructure.EStatDisplayType displayType) { return default; }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static string FormatValue(float normalizedValue, StatStructure.EStatDisplayType displayType,
		string format = "0.##") { return default; }
}
