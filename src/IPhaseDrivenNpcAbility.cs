/*
 * Looks up an ability's data for one phase by index through a default interface method.
 */
using System.Collections.Generic;

public interface IPhaseDrivenNpcAbility<T> where T : NpcAbilityPhaseData
{
	List<T> PhasesData { get; }
	public T GetPhaseData(int phaseIndex)
	{
		// Scans the list in order and returns the first match, so later duplicates are ignored.
		foreach (T phasesDatum in PhasesData)
		{
			if (phasesDatum.PhaseIndex == phaseIndex) { return phasesDatum; }
		}
		// Returns default(T) when nothing matches or the list is empty.
		return default;
	}
}
