using System.Runtime.CompilerServices;

namespace Gameplay.NPC.AI
{
    public partial class BehDebuffApplier
    {
        /// <summary>
        /// The AI clock (DeterministicTickRate) in milliseconds when the behaviour last started;
        /// effects loop their animation from this moment.
        /// </summary>
        [System.NonSerialized]
        public int CycleStartMs;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnBehaviourStart()
        {
            CycleStartMs = DeterministicTickRate.ElapsedTimeMilliseconds;
            base.OnBehaviourStart();
        }
    }
}
