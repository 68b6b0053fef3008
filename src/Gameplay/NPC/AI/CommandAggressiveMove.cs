/*
 * Command carrying the object an AI should move toward aggressively. BehSpawnReinforcements issues
 * it with the reinforce action's next object to approach.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandAggressiveMove : BaseCommand
    {
        // Cache
        public OrbitObject Target;
        
        
        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandAggressiveMove(OrbitObject target)
        {
            Target = target;
        }
    }
}
