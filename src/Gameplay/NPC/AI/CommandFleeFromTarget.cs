/*
 * Flee order whose TargetObject BehSpawnReinforcements rewrites, so fleeing reinforcements keep
 * fleeing from its current target.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;


namespace Gameplay.NPC.AI
{
    public class CommandFleeFromTarget : BaseCommand
    {
        public OrbitObject TargetObject;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandFleeFromTarget(OrbitObject targetObject)
        {
            TargetObject = targetObject;
        }
    }
}
