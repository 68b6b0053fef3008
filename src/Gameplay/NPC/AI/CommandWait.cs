/*
 * Wait order holding an amount. The parameterless constructor leaves WaitAmount at 0.
 */
using System.Runtime.CompilerServices;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandWait : BaseCommand
    {
        public int WaitAmount;
        
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandWait()
        {
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandWait(int waitAmount)
        {
            WaitAmount = waitAmount;
        }
    }
}
