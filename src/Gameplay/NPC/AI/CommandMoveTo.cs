/*
 * Move order holding a destination position, with the position excluded from serialization.
 */
using System.Runtime.CompilerServices;
using UnityEngine;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandMoveTo : BaseCommand
    {
        // Cache
        [System.NonSerialized] public Vector3 Position;
        
        
        // Constructor
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandMoveTo(Vector3 pos)
        {
            Position = pos;
        }
    }
}
