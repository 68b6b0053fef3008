/*
 * A duration-based AI ability subclass that adds no members of its own.
 */
using Gameplay.NPC.AI;
using Sirenix.OdinInspector;

public class DebugNetworkDurationDrivenAbility : Gameplay.NPC.AI.BaseDurationAbility
{
	public DebugNetworkDurationDrivenAbility() { }
}
