using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcAI
    {
        public partial class SimulationAgent
        {
            /// <summary>
            /// Where the agent's body (the NPC's orbit object) is.
            /// </summary>
            public Vector3 position => _ai.AgentPosition;

            /// <summary>
            /// The direction the agent's body faces.
            /// </summary>
            public Vector3 forward => _ai.MyAgent.forward;

            /// <summary>
            /// The mover that flies the agent's ship.
            /// </summary>
            public NpcShipMover Mover => _ai.npcShip.Mover;

            /// <summary>
            /// The agent's orbit object.
            /// </summary>
            public OrbitObject SpaceObject => _ai.OrbitObject;

            /// <summary>
            /// The rigidbody of the agent's body; null when it has none.
            /// </summary>
            public Rigidbody rigidbody => _ai.MyAgent.GetComponent<Rigidbody>();

            /// <summary>
            /// The sphere of the solar system the agent is in: its orbit object's trajectory sphere.
            /// </summary>
            public int SphereIndex
            {
                get => SpaceObject != null ? SpaceObject.Trajectory.SphereIndex : _sphereIndex;
                set
                {
                    _sphereIndex = value;
                    if (SpaceObject != null)
                    {
                        SpaceObject.Trajectory.SphereIndex = value;
                    }
                }
            }

            private int _sphereIndex;

            /// <summary>
            /// Whether the agent flies through a field of planets; set by what sends it there.
            /// </summary>
            public bool IsFlyingThroughPlanets;

            /// <summary>
            /// How far the agent looks for something to anchor to: the AI's NearbyAnchorRange.
            /// </summary>
            public float AnchoringRange => _ai.NearbyAnchorRange;

            /// <summary>
            /// The trajectory the agent's ship follows while anchored.
            /// </summary>
            public AnchoredObjectTrajectory AnchoredObjectTrajectory => _ai.npcShip.AnchoredObjectTrajectory;
        }
    }
}
