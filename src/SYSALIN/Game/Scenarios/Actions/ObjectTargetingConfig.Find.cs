/*
 * Picks, among the objects a targeting config yields, the one nearest to the AI's craft.
 */
using Gameplay.NPC.AI;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    public partial struct ObjectTargetingConfig
    {
        /// <summary>
        /// The configured target nearest to the AI's craft; null when the config yields none.
        /// </summary>
        public OrbitObject FindTarget(NpcAI ai, Classifier.ClassifierContext context)
        {
            // Without an AI, distances are measured from the world origin.
            Vector3 from = ai != null ? ai.MyAgent.position : Vector3.zero;
            OrbitObject nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (var target in GetOrbitObjectTargets(context))
            {
                if (target == null)
                {
                    continue;
                }

                // Squared distance ranks targets in the same order as real distance without a
                // square root. On a tie the first target found stays, since only a strictly
                // smaller value replaces it; an empty result gives null.
                float distance = (target.transform.position - from).sqrMagnitude;
                if (distance < nearestDistance)
                {
                    nearest = target;
                    nearestDistance = distance;
                }
            }

            return nearest;
        }
    }
}
