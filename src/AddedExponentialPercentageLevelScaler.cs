/*
 * Level scaler for a LevelStatFloat with a linear and an exponential per-level scale; the stat
 * calls GetValue when this is its CustomScaler.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class AddedExponentialPercentageLevelScaler : CustomLevelScaler {
	[Tooltip(
		"The percentage to increase the base value per level, e.g. 0.1 for 10%. Increases exponentially, so 2 levels will increase by 21%")]
	public float LinearScalePerLevel;

	public float ExponentialScalePerLevel;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override float GetValue(LevelStatFloat levelStat, int level) { return default; }
}
