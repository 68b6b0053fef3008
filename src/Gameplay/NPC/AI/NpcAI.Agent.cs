using System;
using System.Collections.Generic;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The NPC as its behaviours and actions see it: its craft, health, state, the action it runs
    /// and what it remembers about its jumps and orders.
    /// </summary>
    public partial class NpcAI
    {
        /// <summary>
        /// The NPC's orbit object as a spacecraft; null when it is not one.
        /// </summary>
        public SpaceCraft SpaceCraft => OrbitObject as SpaceCraft;

        /// <summary>
        /// The transform of the NPC's orbit object (its own when it has none).
        /// </summary>
        public Transform MyAgent => OrbitObject != null ? OrbitObject.transform : transform;

        public Vector3 AgentPosition => MyAgent.position;

        /// <summary>
        /// The state the running behaviour reports; Idle while none runs.
        /// </summary>
        public NPCState NPCState => ActiveBehaviour != null ? ActiveBehaviour.State : NPCState.Idle;

        /// <summary>
        /// The action the NPC runs now.
        /// </summary>
        [NonSerialized]
        public BaseAction ActiveAction;

        /// <summary>
        /// Objects the NPC has brought in, such as reinforcements.
        /// </summary>
        [NonSerialized]
        public List<OrbitObject> spawnedObjects = new List<OrbitObject>();

        /// <summary>
        /// Set once a parent has handed the NPC an order, or an order to anchor, so no other is taken.
        /// </summary>
        [NonSerialized]
        public bool hasReceivedCommandFromParent;

        [NonSerialized]
        public bool hasReceivedAnchorableTaskFromParent;

        /// <summary>
        /// The object the NPC goes for: after a jump, in the sector it jumps to, and the one it
        /// found there.
        /// </summary>
        [NonSerialized]
        public OrbitObject targetOrbitObject;

        [NonSerialized]
        public OrbitObject enemyToAttackEndOfJump;

        [NonSerialized]
        public OrbitObject DestinationSectorEnemyReference;

        /// <summary>
        /// Where the NPC would rather come out of a jump; none to let the jump decide.
        /// </summary>
        [NonSerialized]
        public Vector3? PreferredArrivalPositionOnDestination;

        /// <summary>
        /// The NPC's hull points as a percentage (0 to 100) of its most; 0 without an orbit object.
        /// </summary>
        public float GetHealthPercent()
        {
            OrbitObject orbitObject = OrbitObject;
            if (orbitObject == null || orbitObject.MaxHitPointsValue <= 0f)
            {
                return 0f;
            }
            return Mathf.Clamp01(orbitObject.HitPoints / orbitObject.MaxHitPointsValue) * 100f;
        }

        /// <summary>
        /// Applies the mod to the NPC's own stats.
        /// </summary>
        public void AddModifier(StatMod mod)
        {
            if (mod == null || OrbitObject == null || OrbitObject.Stats == null)
            {
                return;
            }
            OrbitObject.Stats.ApplyModifier(mod);
        }

        /// <summary>
        /// Logs a message about this NPC.
        /// </summary>
        public void DebugLog(string message)
        {
            Debug.Log($"[{name}] {message}", this);
        }
    }
}
