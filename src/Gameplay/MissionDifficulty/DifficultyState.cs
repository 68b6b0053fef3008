/*
 * Holds the running difficulty values. AddConfig stacks a config's two multipliers onto them as
 * modifiers, and the getters read the results.
 */
using System.Runtime.CompilerServices;
using Gameplay.Utilities;

namespace Gameplay.MissionDifficulty
{
	public class DifficultyState
	{
		public ModifiableFloat spawnGroupAmountMultiplier;
		public ModifiableFloat xpRewardMultiplier;
		public int enemyLevel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddConfig(DifficultyConfig config)
		{
			// EnemyLevelModifier is not read here, so enemyLevel is left as it is.
			this.spawnGroupAmountMultiplier.AddModifier(config.SpawnGroupAmountMultiplier);
			this.xpRewardMultiplier.AddModifier(config.XpRewardMultiplier);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int GetEnemyBaseLevel() => this.enemyLevel;

		/// <summary>
		/// Returns the ModifiableFloat through its conversion to float.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public float GetSpawnGroupAmountMultiplier() => this.spawnGroupAmountMultiplier;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString() =>
			$"SpawnGroupAmountMultiplier: {this.GetSpawnGroupAmountMultiplier()}\n" +
			$"XpRewardMultiplier: {this.xpRewardMultiplier}\n" +
			$"EnemyLevel: {this.enemyLevel}\n";
	}
}
