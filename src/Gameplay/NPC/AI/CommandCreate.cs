/*
 * Create order that stores the given target object and carries no other data.
 */
using SYSALIN.Space;
using Code.Utilities.Attributes;
using Photon.Pun;
using System.Runtime.CompilerServices;
using Sirenix.OdinInspector;
using UnityEngine.Serialization;


namespace Gameplay.NPC.AI
{
    public class CommandCreate : BaseCommand
    {
        public OrbitObject Target;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandCreate(OrbitObject target)
        {
            Target = target;
        }
    }
}
