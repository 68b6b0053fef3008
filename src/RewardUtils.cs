/*
 * Computes an XP multiplier from a difficulty modifier.
 */
using Gameplay;

public class RewardUtils
{
	public static float GetXpRewardMultiplier(DifficultyModifier difficultyModifier)
	{
		// Multiplies one factor per modifier, each adding its value as a percent, with Perks
		// counted twice: Perks 10 alone gives 1.2.
		return ((1.0f + (2.0f * (float)difficultyModifier.Perks / 100.0f)) *
		       (1 + ((float)difficultyModifier.DamageUp / 100.0f)) *
		       (1 + ((float)difficultyModifier.HealthUp / 100.0f)) *
		       (1 + ((float)difficultyModifier.Relentless / 100.0f)) *
		       (1 + ((float)difficultyModifier.SquadLimit / 100.0f)));
	}
}
