/*
 * An astral map terminal's state: inactive, or giving subtle or intensive feedback.
 */
using UnityEngine;

namespace Gameplay.AstralMap
{
	public enum AstralMapTerminalState
	{
		Inactive,
		SubtleFeedback,
		IntensiveFeedback
	}
}
