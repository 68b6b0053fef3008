/*
 * A float level stat. With no CustomScaler its value is Base + IncrementPerLevel × level, for
 * example 10 + 2 × 3 = 16; otherwise the assigned scaler computes it.
 */
using System.Runtime.CompilerServices;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class LevelStatFloat : LevelStat<ModifiableFloat, float, FloatModifier> {
	[SerializeReference]
	public CustomLevelScaler CustomScaler;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override float GetValueAtLevel(int level) { return CustomScaler != null ? CustomScaler.GetValue(this, level) : Base + IncrementPerLevel * level; }
}
