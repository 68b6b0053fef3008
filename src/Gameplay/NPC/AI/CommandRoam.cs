/*
 * Roam order with no data, which also serves as the base of CommandRoamAroundPosition.
 */
using System.Runtime.CompilerServices;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandRoam : BaseCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandRoam()
        {
        }
    }
}
