/*
 * Default order with no data, which BehSpawnReinforcements declines in TryActivateBehaviour.
 */
using Code.Utilities.Attributes;
using Sirenix.OdinInspector;
using System.Runtime.CompilerServices;
using UnityEngine.Serialization;


namespace Gameplay.NPC.AI
{
    public class CommandDefault : BaseCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandDefault()
        {
        }
    }
}
