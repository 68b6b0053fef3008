/*
 * Scenario action that gives the environment's NPC controller a patrol command. Invoke builds the
 * command from PatrolCommandSetup for the trigger cause's sector and adds it when the environment
 * and its NPC controller exist. The setup either circles a referenced orbit object or patrols
 * random positions in the sector. LoadDynamicContent loads that object reference against the
 * scenario.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using Code.Gameplay;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class SetPatrolCommand : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        [FormerlySerializedAs("shipSelection")]
        public SpaceCraftSelection ShipSelection;
        
        [FormerlySerializedAs("commandSetup")]
        public PatrolCommandSetup CommandSetup;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // The command is built before the environment check, so it is created even when it is
            // not queued.
            var patrolCommand = CommandSetup.GetPatrolCommand(context.TriggerCause.m_gameSessionSector);
            
            if (context.Environment == null || context.Environment.NpcController == null)
            {
                return;
            }
            
            // GetPatrolCommand returns null for an unlisted mode or a missing target reference,
            // and that value is passed on as it is.
            context.Environment.NpcController.AddCommand(patrolCommand);
        }

        /// <summary>
        /// Public method, so it also serves as the IDynamicScenarioLogic implementation.
        /// </summary>
        public void LoadDynamicContent(IScenario scenario)
        {
            CommandSetup.targetOrbitObject.LoadDynamicContent(scenario);
        }

        [Serializable]
        public class PatrolCommandSetup
        {
            public PatrolMode mode;
            public CsObjectReference targetOrbitObject;
            public SectorPoint sectorPoint;
            public float maxWaypointRotation;
            public float minPatrolDistance;
            public float maxPatrolDistance;
            
            /// <summary>
            /// OrbitObjectCircle patrols around the resolved target, and RandomSectorPosition
            /// patrols random positions. Both pass the sector point, the rotation limit and the
            /// distance range.
            /// </summary>
            public PatrolCommand GetPatrolCommand(GameSessionSector sector)
            {
                switch (mode)
                {
                    case PatrolMode.OrbitObjectCircle:
                    {
                        if (targetOrbitObject == null) return null;
                        // Resolved with a null context, so no trigger information is used.
                        var target = targetOrbitObject.GetFirst(null);
                        return PatrolCommand.CreateOrbitPatrol(sector, sectorPoint, target, maxWaypointRotation, minPatrolDistance, maxPatrolDistance);
                    }
                    case PatrolMode.RandomSectorPosition:
                        return PatrolCommand.CreateRandomSectorPatrol(sector, sectorPoint, maxWaypointRotation, minPatrolDistance, maxPatrolDistance);
                }

                return null;
            }

            public override string ToString()
            {
                // The orbit text calls GetIdentifier on the target reference.
                string modeDescription = mode switch
                {
                    PatrolMode.OrbitObjectCircle => $"around {targetOrbitObject.GetIdentifier()}",
                    PatrolMode.RandomSectorPosition => "randomly",
                    _ => ""
                };

                return $"<b>Patrol</b>: {modeDescription}";
            }
        }
    }
}
