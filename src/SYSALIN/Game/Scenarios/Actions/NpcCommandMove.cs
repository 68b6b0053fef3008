/*
 * Scenario action that orders NPC controllers to move. For each controller that TryGetControllers
 * finds, it builds a move command aimed at the trigger cause's sector, using the configured
 * positioning, movement mode and order priority. It can mark the command as aggressive toward its
 * target, and it queues the command only when the command reports that it can start on that
 * controller.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class NpcCommandMove : AbstractSpaceCraftAction
    {
        [SerializeField]
        public MovementMode movementMode;
        
        [SerializeField]
        public int orderPriority;

        [SerializeField]
        public PositioningConfig positioningConfig;

        [BoolToggleButtons("True", "False")]
        [SerializeField]
        public bool setAggressiveTowardsTarget;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // If no controllers are found, the action does nothing.
            if (TryGetControllers(context, out var controllers))
            {
                foreach (var controller in controllers)
                {
                    // A new command is built for each controller, so no command instance is shared
                    // between controllers.
                    var command = new MoveCommand(context.TriggerCause.m_gameSessionSector, positioningConfig, movementMode, orderPriority);
                    
                    if (setAggressiveTowardsTarget)
                    {
                        command.SetAggressiveTargetting();
                    }

                    if (command.CanStartCommand(controller))
                    {
                        controller.AddCommand(command);
                    }
                }
            }
        }

        /// <summary>
        /// The text is built from PositioningConfig.ToString, so it names either the object
        /// reference or the sector point.
        /// </summary>
        public override string GetDescription()
        {
            return $"Ordering NPC(s) to move to {positioningConfig}";
        }
    }
}
