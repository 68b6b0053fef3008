using System;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Holds the unit in its place in the formation: it stops and stays put until another
    /// behaviour takes over.
    /// </summary>
    [Serializable]
    public class BehHoldFormation : BaseBehaviour
    {
        public ActStop stopAction;

        public override NPCState State => NPCState.Stop;

        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);
            stopAction = new ActStop();
            stopAction.Initialize(ai, this);
        }

        public override void Tick()
        {
            stopAction?.Tick();
        }

        /// <summary>
        /// Takes the orders to stop or to hold and wait for the next order.
        /// </summary>
        public override bool TryActivateBehaviour(BaseCommand command)
        {
            return command is CommandStop || command is CommandAwait || command is CommandLoadAndAwait;
        }

        /// <summary>
        /// Never done by itself: the formation is held until a command moves the unit on.
        /// </summary>
        public override bool IsCompleted()
        {
            return false;
        }
    }
}
