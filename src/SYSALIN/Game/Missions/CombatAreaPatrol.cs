using System;
using System.Linq;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// Patrol a combat area: completes once no craft but the players' ships is left inside it.
    /// </summary>
    [Serializable]
    public class CombatAreaPatrol : MissionBehaviour
    {
        [SerializeField] public Vector3 Center;
        [SerializeField] public float Radius = 500f;

        /// <summary>
        /// How many hostile craft were inside the area at the last check.
        /// </summary>
        [NonSerialized] public int HostilesLeft;

        public override void CheckCompletionState()
        {
            HostilesLeft = UnityEngine.Object.FindObjectsOfType<SpaceCraft>()
                .Count(c => !(c is PlayerControlledShip) && (c.Position - Center).sqrMagnitude <= Radius * Radius);
            InfoText = $"{HostilesLeft}";
            if (Enabled && HostilesLeft == 0)
            {
                IsComplete = true;
            }
            base.CheckCompletionState();
        }
    }
}
