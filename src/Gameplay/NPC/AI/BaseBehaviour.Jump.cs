namespace Gameplay.NPC.AI
{
    public abstract partial class BaseBehaviour
    {
        /// <summary>
        /// The ship of the AI that runs this behaviour; null before the behaviour is bound.
        /// </summary>
        public NpcShip npcShip => ai != null ? ai.npcShip : null;

        /// <summary>
        /// The server time of the last state packet this behaviour read (the AI sets it after each
        /// read), so a behaviour can tell an older packet that arrives late; 0 before any.
        /// </summary>
        [System.NonSerialized]
        public double lastReceivedServerTime;
    }
}
