/*
 * Serializable set of difficulty settings: two float modifiers and an enemy level offset. ToString
 * prints one field per line.
 */
using System;
using System.Runtime.CompilerServices;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.MissionDifficulty
{
	[Serializable]
	public class DifficultyConfig
	{
		[FormerlySerializedAs("spawnGroupAmountMultiplier")]
		public FloatModifier SpawnGroupAmountMultiplier;
		[FormerlySerializedAs("xpRewardMultiplier")]
		public FloatModifier XpRewardMultiplier;
		public int EnemyLevelModifier;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString() =>
			$"SpawnGroupAmountMultiplier: {this.SpawnGroupAmountMultiplier}\n" +
			$"XpRewardMultiplier: {this.XpRewardMultiplier}\n" +
			$"EnemyLevelModifier: {this.EnemyLevelModifier}\n";
	}
}
