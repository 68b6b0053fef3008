/*
 * An int level stat whose value is Base + IncrementPerLevel × level, for example 5 + 1 × 4 = 9;
 * level 0 gives Base.
 */
using System.Runtime.CompilerServices;
using Gameplay.Utilities;

[System.Serializable]
public class LevelStatInt : LevelStat<ModifiableInt, int, IntModifier> {
	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int GetValueAtLevel(int level) { return Base + IncrementPerLevel * level; }
}
