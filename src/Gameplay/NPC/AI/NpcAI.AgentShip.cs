namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// The agent's ship, as behaviours that change the ship reach it.
        /// </summary>
        public NpcShip agentAsNpcShip => npcShip;

        public partial class SimulationAgent
        {
            /// <summary>
            /// The agent's speed factor; 1 is its normal speed.
            /// </summary>
            public float speedModifier = 1f;

            /// <summary>
            /// A component of the agent's object, as NpcAI finds it.
            /// </summary>
            public T GetComponent<T>()
            {
                return _ai.GetComponent<T>();
            }
        }
    }
}
