/*
 * Stop order with no data.
 */
using System.Runtime.CompilerServices;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandStop : BaseCommand
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandStop()
        {
        }
    }
}
