/*
 * Level scaler set by PercentagePerLevel; a LevelStatFloat that has this as its CustomScaler
 * passes itself and the level to GetValue.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class PercentageLevelScaler : CustomLevelScaler {
	[Tooltip("The percentage to increase the base value per level, e.g. 0.1 for 10%")]
	public float PercentagePerLevel;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override float GetValue(LevelStatFloat levelStat, int level) { return default; }
}
