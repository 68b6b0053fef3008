/*
 * Escort order holding the object to escort, with the reference excluded from serialization.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandEscort : BaseCommand
    {
        // Cache
        [System.NonSerialized] public OrbitObject Target;


        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandEscort(OrbitObject target)
        {
            Target = target;
        }
    }
}
