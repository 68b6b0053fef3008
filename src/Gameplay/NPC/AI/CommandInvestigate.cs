/*
 * Investigate order holding a world position, with the position excluded from serialization.
 */
using System.Runtime.CompilerServices;
using UnityEngine;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandInvestigate : BaseCommand
    {
        // Cache
        [System.NonSerialized] public Vector3 Position;


        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandInvestigate(Vector3 pos)
        {
            Position = pos;
        }
    }
}
