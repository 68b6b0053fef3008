/*
 * Scenario action that queues an impulse jump on the jump controller of the context environment.
 * Each invoke builds a fresh ImpulseCommand from the nested JumpCommandConfig. That config picks
 * the target sector by selection mode, resolves the target orbit object and copies goal, priority
 * and positioning settings onto the command. The command is queued only if it reports that it can
 * start, and LoadDynamicContent loads the config's sector and object reference against the
 * scenario.
 */
using System;
using SYSALIN.Client.Utils;
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Galaxy;
using SYSALIN.Space;
using Code.Utilities.Attributes;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public class OmniCommandJump : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        [SerializeField]
        public SpaceCraftSelection shipSelection;

        [SerializeField]
        public JumpCommandConfig commandConfig;
        
        [SerializeField]
        public bool skipChargeState;

        public override void Invoke(Classifier.ClassifierContext context)
        {
            // Without a jump controller the invoke does nothing.
            var controller = context.Environment.JumpController;

            if (controller == null)
            {
                return;
            }

            var impulseCommand = commandConfig.GetImpulseCommand(Owner, context);
            // Set after building, because GetImpulseCommand does not set this flag.
            impulseCommand.SkipChargeState = skipChargeState;
            // If the command cannot start on this controller, the invoke has no effect.
            if (impulseCommand.CanStart(controller))
            {
                controller.AddCommand(impulseCommand);
            }
        }

        /// <summary>
        /// GetImpulseCommand later reads both the target reference and dynamicSector.sector, so
        /// later invokes use whatever these hold after loading.
        /// </summary>
        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            commandConfig.targetOrbitObject.LoadDynamicContent(scenario);
            commandConfig.dynamicSector.LoadDynamicContent(scenario);
        }

        /// <summary>
        /// Serializable description of a jump. Each call to GetImpulseCommand turns it into a new
        /// command, so no command state carries over between invokes.
        /// </summary>
        [Serializable]
        public class JumpCommandConfig
        {
            [SerializeField]
            public ImpulseGoal goal;

            [SerializeField]
            public int moveToJumpPointPriority;

            [SerializeField]
            public SectorSelectionMode sectorSelection;

            [SerializeField]
            public DynamicSector dynamicSector;

            [SerializeField]
            public CsObjectReference targetOrbitObject;

            [SerializeField]
            public ArrivalPositioning arrivalPositioning;

            [SerializeField]
            public PositioningConfig positioningConfig;
            

            public bool IsSpecificSectorGoal => goal == ImpulseGoal.NearOrbitObject || goal == ImpulseGoal.NearJumpPointToTargetOrbitObject;

            public ImpulseCommand GetImpulseCommand(ClassifierData owner, Classifier.ClassifierContext context)
            {
                // The sector is chosen before the target object is resolved. With Random, a new
                // sector is drawn on each call.
                var sector = SelectOrbit(sectorSelection, dynamicSector.sector, context);
                var targetObject = targetOrbitObject.GetFirst(context, true);
                
                // The fields set below replace the created command's goal, jump point priority,
                // positioning, target sector, target orbit and arrival positioning with the
                // config's values.
                var clearInteractions = JumpUtils.CreateClearInteractiveCommand(1000);
                clearInteractions.SetGoal(goal);
                clearInteractions.m_jumpPointPriority = moveToJumpPointPriority;
                clearInteractions.m_positioningConfig = positioningConfig;
                clearInteractions.m_targetSector = sector;
                clearInteractions.m_targetOrbit = targetObject;
                clearInteractions.m_arrivalPositioning = arrivalPositioning;
                return clearInteractions;
            }

            /// <summary>
            /// Random draws from the sectors that exist in the universe. Specific returns the given
            /// sector or, when that is null, the environment player's cached sector (null without
            /// an environment). Other modes return null. The guarded Specific case has to precede
            /// the plain one.
            /// </summary>
            public static GameSessionSector SelectOrbit(SectorSelectionMode sectorMode, GameSessionSector sector, Classifier.ClassifierContext context)
            {
                switch (sectorMode)
                {
                    case SectorSelectionMode.Random:
                        return GalaxyController.Instance.GetRandomSectorFromExistingSectorsInUniverse();
                    case SectorSelectionMode.Specific when sector == null:
                        return context.Environment == null ? null : context.Environment.m_player.CachedSector;
                    case SectorSelectionMode.Specific:
                        return sector;
                }
                return null;
            }
            
            
            public override string ToString()
            {
                string goalDescription = goal switch
                {
                    ImpulseGoal.NearOrbitObject => $"near {targetOrbitObject}",
                    ImpulseGoal.NearJumpPointToTargetOrbitObject => $"near {targetOrbitObject} via jumppoint",
                    ImpulseGoal.ToJumpPoint => "to jumppoint",
                    _ => ""
                };

                // The sector label comes from the selection mode applied to dynamicSector, and the
                // goal text from the switch above.
                return $"<b>OmniCommand</b>: jump into '{sectorSelection.GetDynamicSector(dynamicSector)}' {goalDescription}";
            }
        }
    }
}
