using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        /// <summary>
        /// The simulation clock of an NPC: the number of simulation ticks since the game started.
        /// </summary>
        public partial class SimulationAgent
        {
            private readonly NpcAI _ai;

            public SimulationAgent(NpcAI ai)
            {
                _ai = ai;
            }

            public int tick => Mathf.FloorToInt(Time.time / _ai.simulationTickPeriod);

            /// <summary>
            /// The agent's level in the global NPC progression; 0 until set.
            /// </summary>
            public int GlobalLvl;

            /// <summary>
            /// The object the agent anchors to; null when it anchors to none.
            /// </summary>
            public SYSALIN.Space.OrbitObject ActiveAnchoringTarget;

            /// <summary>
            /// Whether the anchor is a resource body (an asteroid) rather than a planet.
            /// </summary>
            public bool IsAnchoringResources;

            /// <summary>
            /// Whether the agent is inside a planet's field; set by what places it there.
            /// </summary>
            public bool IsInPlanetField;

            /// <summary>
            /// Whether the agent holds a live anchor target.
            /// </summary>
            public bool IsActivelyAnchoring => ActiveAnchoringTarget != null;
        }

        private SimulationAgent _agent;

        /// <summary>
        /// Seconds between two simulation ticks: the engine's fixed time step.
        /// </summary>
        public float simulationTickPeriod => Time.fixedDeltaTime;

        public SimulationAgent agent => _agent ??= new SimulationAgent(this);
    }
}
