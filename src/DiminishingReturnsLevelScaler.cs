/*
 * Level scaler that takes the stat's value up to DiminishingInterval, then for each further level
 * closes part of the gap to MaxValueScale times the level-1 value.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[Serializable]
public class DiminishingReturnsLevelScaler : CustomLevelScaler {
	public float MaxValueScale = 5f;
	public float DiminishingInterval = 5f;
	public float DiminishingFactorBase = 2;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override float GetValue(LevelStatFloat levelStat, int level) {
		float baseValue = levelStat.GetValueAtLevel(1);
		float maxValue = MaxValueScale * baseValue;
		int diminishedLevels = 0;
		// If in the diminished area
		if (level > DiminishingInterval) {
			diminishedLevels = level - (int)DiminishingInterval;
			level = (int)DiminishingInterval;
		}

		float value = levelStat.GetValueAtLevel(level);
		for (var i = 0; i < diminishedLevels; i++) {
			float diminishingFactor = 1 /
				Mathf.Pow(DiminishingFactorBase, (i + 1) / DiminishingInterval); // How much of the value is left

			// With the defaults (interval 5, base 2), level 7 gives two extra steps: the first
			// factor is 1/2^0.2 ≈ 0.871 and closes about 12.9% of the gap; the second is 1/2^0.4 ≈
			// 0.758 and closes about 24.2% of what is left.
			value += (maxValue - value) * (1 - diminishingFactor);
		}

		return value;
	}
}
