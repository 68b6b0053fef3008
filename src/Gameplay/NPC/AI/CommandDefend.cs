/*
 * Defend order holding a list of objects to defend, with the list excluded from serialization.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandDefend : BaseCommand
    {
        // Cache
        [System.NonSerialized] public System.Collections.Generic.List<OrbitObject> Targets;


        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandDefend()
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandDefend(System.Collections.Generic.List<OrbitObject> targets)
        {
            Targets = targets;
        }
    }
}
