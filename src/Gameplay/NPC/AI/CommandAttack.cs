/*
 * Attack order holding its target, which is marked NonSerialized and so is left out when the
 * command is serialized.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Space;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandAttack : BaseCommand
    {
        // Cache
        [System.NonSerialized] public OrbitObject Target;


        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandAttack(OrbitObject target)
        {
            Target = target;
        }
    }
}
