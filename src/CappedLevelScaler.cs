/*
 * Level scaler holding a MaxValue; a LevelStatFloat calls its GetValue when this is its
 * CustomScaler.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
public class CappedLevelScaler : CustomLevelScaler {
	public float MaxValue;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override float GetValue(LevelStatFloat levelStat, int level) { return default; }
}
