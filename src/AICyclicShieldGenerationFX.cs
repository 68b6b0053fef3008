/*
 * Holds shield-generation effect state as three flags. BehaviourStarted resets all three, while
 * BehaviourStopped clears only the active and triggered flags, so _hasPassedPlayMark keeps its
 * value until the next start.
 */
using FMODUnity;
using UnityEngine;

public class AICyclicShieldGenerationFX : AICyclicAnimBehFX<Gameplay.NPC.AI.BehShieldGenerateAOE>
{
	public const int PLAY_WHEN_REMAINING_MS = 4500;
	public const float ANIMATION_STARTING_POSITION_TIME_NORMALIZED = 0.3f;
	public static readonly int MotionTime;
	public bool _isBehaviourActive;
	public bool _hasPassedPlayMark;
	public bool _isTriggered;

	public override void BehaviourStarted()
	{
		_isBehaviourActive = true;
		_hasPassedPlayMark = false;
		_isTriggered = false;
	}

	public override void BehaviourStopped()
	{
		_isBehaviourActive = false;
		_isTriggered = false;
	}
}
