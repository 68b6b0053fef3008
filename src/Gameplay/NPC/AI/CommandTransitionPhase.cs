/*
 * Order to switch phase, holding the phase index. BehSpawnReinforcements uses index 1.
 */
using System.Runtime.CompilerServices;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandTransitionPhase : BaseCommand
    {
        [System.NonSerialized] public int PhaseIndex;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandTransitionPhase(int phaseIndex)
        {
            PhaseIndex = phaseIndex;
        }
    }
}
